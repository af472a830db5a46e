// Scene cap3game1: RiverSailing in three levels of four rivers; the Danube comes back in level two
// and the Olt in level three. Each river's boat sails its DOTweenPath; the answer buttons
// answer1..answer3 show their river under label1..label3.
using System.Linq;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void RiverSailing()
    {
        string[][] levels = { new[] { "Danube", "Olt", "Mures", "Siret" }, new[] { "Prut", "Jiu", "Arges", "Danube" }, new[] { "Somes", "Ialomita", "Bistrita", "Olt" } };
        // Ten distinct names in first-seen order: the second Danube and Olt are dropped, so Danube
        // is index 0 and Bistrita index 9.
        string[] names = levels.SelectMany(l => l).Distinct().ToArray();
        var game = Obj("river sailing").AddComponent<RiverSailing>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");

        game.rivers = new MultiDimensionalGameObjectArray[levels.Length];
        for (int level = 0; level < levels.Length; level++)
        {
            // All three level maps stay active.
            GameObject map = Obj("level" + (level + 1));
            game.rivers[level] = new MultiDimensionalGameObjectArray { elements = new GameObject[levels[level].Length] };
            for (int r = 0; r < levels[level].Length; r++)
            {
                // River r of a level sits at x 2r - 4 and y 2 - 2·level: level one's rivers at y
                // 2, level three's at y -2.
                GameObject river = game.rivers[level].elements[r] = Obj(levels[level][r], map, 2 * r - 4, 2 - 2 * level);
                river.AddComponent<_2dxFX_Outline>().enabled = false;
                // The boat starts at its river's place; for level one's first river, at (-4, 2),
                // the waypoints are (-3, 3) then (-3.5, 1).
                var path = Obj("boat", river).AddComponent<DOTweenPath>();
                path.wps.AddRange(new[] { new Vector3(2 * r - 3, 3 - 2 * level, 0), new Vector3(2 * r - 3.5f, 1 - 2 * level, 0) });
            }
        }
        // All paths flattened in level order, so river r of level l is at 4l + r, as every level
        // has four; true lets inactive boats count.
        game.riverPaths = game.rivers.SelectMany(l => l.elements).Select(r => r.GetComponentsInChildren<DOTweenPath>(true)[0]).ToArray();

        game.buttons = new GameObject[3];
        game.buttonTexts = new MultiDimensionalGameObjectArray[3];
        for (int i = 0; i < 3; i++)
        {
            // Answer buttons at x -3, 0 and 3, y -4, each a two-child sequence showing normal
            // first.
            game.buttons[i] = Sequence("answer" + (i + 1), null, 3 * i - 3, -4, "normal", "pressed").gameObject;
            game.buttons[i].AddComponent<BoxCollider2D>();
            // Each label is a separate root at its button's place.
            GameObject label = Obj("label" + (i + 1), null, 3 * i - 3, -4);
            // Every label holds all ten names hidden, in names order, so element k of any label is
            // names[k].
            game.buttonTexts[i] = new MultiDimensionalGameObjectArray { elements = names.Select(n => Obj(n, label, 0, 0, false)).ToArray() };
        }

        game.sailingPin = Obj("pin");
        game.goodEndPin = Obj("good pin");
        game.badEndPin = Obj("bad pin");
        game.clockArrow = Obj("hand", Obj("clock", null, 7, 3)).transform;
    }
}
