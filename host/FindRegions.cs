// Scene cap4game2: FindRegions with eight stars and two boxes, box1 and box2. A box spins its
// words, then shows a star's name (box1/name: Banat) and counts down its seconds while a jet,
// from one of four spawn points, flies at that star.
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void FindRegions()
    {
        string[] regions = { "Ardeal", "Banat", "Crisana", "Dobrogea", "Moldova", "Muntenia", "Oltenia", "Bucovina" };
        var game = Obj("find regions").AddComponent<FindRegions>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.explosionFX = Clip("explosion");
        game.boomEffectPrefab = Effect("boom");
        game.stars = regions.Select((r, i) => Clickable(r, null, 2 * (i % 4) - 3, 1 - 2 * (i / 4))).ToArray();
        foreach (GameObject star in game.stars)
        {
            foreach (string part in new[] { "star", "scored", "mark" }) Obj(part, star);
            star.AddComponent<ObjectSequence>().setCurrentChildIndex(0);
        }
        string[] words = { "river", "hill", "plain", "lake", "city", "delta" };
        game.boxNames = new ObjectSequence[2];
        game.randomTexts = new ObjectSequence[2];
        game.boxSeconds = new ObjectSequence[2];
        game.highlights = new GameObject[2];
        for (int b = 0; b < 2; b++)
        {
            GameObject box = Obj("box" + (b + 1), null, 6 * b - 3, 4);
            game.randomTexts[b] = Sequence("words", box, 0, 0, words);
            game.boxNames[b] = Sequence("name", box, 0, 0, regions);
            game.boxNames[b].gameObject.SetActive(false);
            game.boxSeconds[b] = Sequence("seconds", box, 1.5f, 0, Digits);
            game.boxSeconds[b].gameObject.SetActive(false);
            game.highlights[b] = Obj("highlight", box, 0, 0, false);
        }
        GameObject jet = Obj("jet");
        jet.AddComponent<JetController>();
        Obj("ahead", jet, 0, 12);
        game.jetPrefab = Engine.MakePrefab(jet);
        game.jetSpawnPoints = new[] { Obj("spawn1", null, -9, 5), Obj("spawn2", null, 9, 5), Obj("spawn3", null, -9, -5), Obj("spawn4", null, 9, -5) }.Select(g => g.transform).ToArray();
    }
}
