// Stand-in for the maker's utility library, sound part (EduUtils.Sound): layers and clips with no
// output; a playing sound lasts its clip's length on the engine's clock.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundManager
    {
        static SoundManager instance;
        readonly Dictionary<string, SoundLayer> layers = new Dictionary<string, SoundLayer>();

        public static void reset() { instance = null; }
        public static SoundManager getInstance() { return instance ?? (instance = new SoundManager()); }

        public SoundLayer getLayerByName(string name)
        {
            if (!layers.ContainsKey(name)) layers[name] = new SoundLayer { name = name };
            return layers[name];
        }

        public SoundClip addSound(AudioClip clip, string layer) { return new SoundClip(clip, getLayerByName(layer)); }
        public List<SoundClip> addSounds(AudioClip[] clips, SoundLayer layer) { return clips.Select(c => new SoundClip(c, layer)).ToList(); }

        public AudibleSound Play(SoundClip clip) { return clip.Play(); }
    }

    public class SoundLayer
    {
        public string name;
    }

    public class SoundClip
    {
        internal readonly AudioClip clip;
        internal readonly SoundLayer layer;
        public float RelativeVolume { get; set; } = 1;

        internal SoundClip(AudioClip clip, SoundLayer layer) { this.clip = clip; this.layer = layer; }

        public AudibleSound Play()
        {
            var sound = new AudibleSound(clip.length);
            sound.Play();
            return sound;
        }
    }

    public class AudibleSound
    {
        float end;
        public bool loop { get; set; }
        public float Length { get; }

        internal AudibleSound(float length) { Length = length; }

        public bool isPlaying { get { return loop ? end >= 0 : Time.time < end; } }
        public void Play() { end = Time.time + Length; }
        public void Stop() { end = -1; }
    }
}
