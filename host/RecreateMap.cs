// Scene cap3game2: RecreateMap in two levels of five pieces. The map's outlines outline1..outline5
// blink in turn; the candidates choice1..choice4 each show one piece, named by its number, and
// hovering a piece shows its region's name under names.
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void RecreateMap()
    {
        string[][] regions = { new[] { "Banat", "Crisana", "Maramures", "Moldova", "Dobrogea" }, new[] { "Oltenia", "Muntenia", "Transilvania", "Bucovina", "Bugeac" } };
        string[] numbers = { "1", "2", "3", "4", "5" };
        var game = Obj("recreate map").AddComponent<RecreateMap>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.goodEffectPrefaB = Effect("sparkles");
        game.levels = new GameObject[2];
        game.sets = new MultiDimensionalGameObjectArray[2];
        game.pieces = new MultiDimensionalGameObjectArray[2];
        game.piecePrefabs = new GameObject[2];
        for (int level = 0; level < 2; level++)
        {
            // Both level containers start hidden; level 0 and 1 are named level1 and level2.
            GameObject container = game.levels[level] = Obj("level" + (level + 1), null, 0, 0, false);
            GameObject map = Obj("map", container);
            // Outlines outline1 to outline5 lie along y 2 at x -4 to 4 in steps of 2; each then
            // gets a SpriteRenderer.
            game.sets[level] = new MultiDimensionalGameObjectArray { elements = numbers.Select((n, i) => Obj("outline" + n, map, 2 * i - 4, 2)).ToArray() };
            foreach (GameObject outline in game.sets[level].elements) outline.AddComponent<SpriteRenderer>();

            GameObject names = Obj("names", container, 0, 4);
            // One hidden child per region under names at (0, 4), in the level's region order.
            foreach (string region in regions[level]) Obj(region, names, 0, 0, false);
            game.pieces[level] = new MultiDimensionalGameObjectArray { elements = new GameObject[4] };
            // Four candidates at x -3, -1, 1 and 3, y -3, each a Sequence of pieces "1" to "5"
            // showing "1" first.
            for (int c = 0; c < 4; c++)
            {
                ObjectSequence choice = Sequence("choice" + (c + 1), container, 2 * c - 3, -3, numbers);
                foreach (GameObject piece in choice.children)
                {
                    // The collider goes on each piece child, not on the choice, and every piece's
                    // MapPieceController gets the names parent.
                    piece.AddComponent<BoxCollider2D>();
                    piece.AddComponent<MapPieceController>().textParent = names;
                }
                // pieces[level] holds the choice objects themselves, indexed 0 to 3.
                game.pieces[level].elements[c] = choice.gameObject;
            }

            // The placed-piece template: a root sequence of "1" to "5", each child at half scale,
            // made into the level's prefab.
            ObjectSequence placed = Sequence("piece", null, 0, 0, numbers);
            foreach (GameObject piece in placed.children) piece.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            game.piecePrefabs[level] = Engine.MakePrefab(placed.gameObject);
        }
    }
}
