// Scene cap5game2: NameEuropeanCountries with six countries on the map, one blinking, and three
// buttons button1..button3 whose names show under label1..label3; a button's children are its hover
// highlight and its right and wrong marks.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void NameEuropeanCountries()
    {
        string[] countries = { "France", "Spain", "Italy", "Germany", "Poland", "Greece" };
        var game = Obj("european countries").AddComponent<NameEuropeanCountries>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.goodEffectPrefab = Effect("sparkles");
        game.spritesDefaultMaterial = new Material { name = "sprites default" };
        GameObject map = Obj("map", null, 0, 1);
        game.countries = countries.Select((c, i) => Obj(c, map, 2 * i - 5, 0)).ToArray();
        foreach (GameObject country in game.countries)
        {
            country.AddComponent<SpriteRenderer>();
            country.AddComponent<_2dxFX_Color>();
        }
        game.buttons = new GameObject[3];
        game.buttonTexts = new EduUtils.Visual.ObjectSequence[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject button = game.buttons[i] = Clickable("button" + (i + 1), null, 3 * i - 3, -3);
            foreach (string part in new[] { "highlight", "right", "wrong" }) Obj(part, button, 0, 0, false);
            button.AddComponent<EuropeanButtonController>();
            game.buttonTexts[i] = Sequence("label" + (i + 1), null, 3 * i - 3, -3.5f, countries);
        }
    }
}
