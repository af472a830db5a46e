// Stand-in for the maker's utility library, visual part (EduUtils.Visual): sequences of child
// objects, particle effects that clean up after playing, travel times.
using System;
using System.Linq;
using UnityEngine;

namespace EduUtils.Visual
{
    // Its children in order, one shown at a time.
    public class ObjectSequence : MonoBehaviour
    {
        public GameObject[] children { get { return transform.children.Select(t => t.gameObject).ToArray(); } }
        public int CurrentChildIndex { get; private set; }
        public GameObject CurrentChild { get { return children[CurrentChildIndex]; } }

        public void setCurrentChildIndex(int index)
        {
            GameObject[] all = children;
            if (index < 0 || index >= all.Length) throw new IndexOutOfRangeException(name + " has no child " + index);
            for (int i = 0; i < all.Length; i++) all[i].SetActive(i == index);
            CurrentChildIndex = index;
        }
    }

    public class ParticleSystemEvent
    {
    }

    // The effect plays for duration seconds, then reports and destroys its object.
    public class ParticleSystemCleaner : MonoBehaviour
    {
        public float duration = 1;
        float elapsed;
        public event Action<ParticleSystemEvent> ParticleSystemDone;

        void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed + 1e-4f < duration || !enabled) return;
            enabled = false;
            ParticleSystemDone?.Invoke(new ParticleSystemEvent());
            Destroy(gameObject);
        }
    }

    public class TimeCalculator
    {
        readonly float speed, minTime;

        public TimeCalculator(float speed, float minTime) { this.speed = speed; this.minTime = minTime; }

        public float calcTime(Vector3 from, Vector3 to) { return Math.Max(Vector3.Distance(from, to) / speed, minTime); }
    }
}
