// Scene cap1game2: TreasureFinder on a grid of 6 rows and 13 columns, large enough for every path
// it draws (vertical legs of 2 to 5 steps, horizontal ones of 2 to 12). The instruction shows a
// count (count/tens, count/ones) and a direction (direction: go up, go right ...).
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void TreasureFinder()
    {
        var game = Obj("treasure finder").AddComponent<TreasureFinder>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.moveFX = Clip("move");
        GameObject count = Obj("count", null, -1, 4);
        game.digits = new[] { Sequence("tens", count, 0, 0, Digits), Sequence("ones", count, 0.5f, 0, Digits) };
        game.textDirection = Sequence("direction", null, 1, 4, "go up", "go right", "go down", "go left");
        string[] arrows = { "up arrow", "down arrow", "left arrow", "right arrow" };
        game.buttons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.buttons[i] = Clickable(arrows[i], null, 2 * i - 3, -4.5f);
            game.buttons[i].AddComponent<ObjectSequence>();
            Obj("normal", game.buttons[i]);
            Obj("pressed", game.buttons[i], 0, 0, false);
        }
        game.holePrefab = Engine.MakePrefab(Obj("hole"));
        game.chest = Obj("chest", null, 0, 0, false);
        game.goodEffectPrefab = Effect("sparkles");

        var grid = Obj("grid", null, -6, -3).AddComponent<GridRep>();
        grid.rows = 6;
        grid.cols = 13;
        for (int row = 0; row < grid.rows; row++)
            for (int col = 0; col < grid.cols; col++)
                Obj("r" + row + "c" + col, grid.gameObject, col, grid.rows - 1 - row);
        game.spot = Obj("spot");
        game.grid = grid;
    }
}
