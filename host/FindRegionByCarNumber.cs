// Scene cap5game1: FindRegionByCarNumber with 18 counties, enough plates for toAsk 15 and the two
// time-outs that lives allow. The plate reads code, digits and letters (plate: code CJ, digit1 4,
// digit2 2, letter1 S, letter2 E, letter3 C). The letter wheels are short, so that the words the
// game leaves out (SEX, FUC, FUK, FUT) come up often.
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void FindRegionByCarNumber()
    {
        string[] counties = { "Alba", "Arad", "Arges", "Bacau", "Bihor", "Bistrita", "Botosani", "Brasov", "Braila", "Bucuresti", "Buzau", "Cluj", "Constanta", "Dolj", "Galati", "Iasi", "Sibiu", "Timis" };
        string[] codes = { "AB", "AR", "AG", "BC", "BH", "BN", "BT", "BV", "BR", "B", "BZ", "CJ", "CT", "DJ", "GL", "IS", "SB", "TM" };
        var game = Obj("car numbers").AddComponent<FindRegionByCarNumber>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.goodEffectPrefab = Effect("sparkles");
        game.button = Clickable("play", null, 0, 0);
        Obj("normal", game.button);
        Obj("pressed", game.button, 0, 0, false);

        game.level = Obj("level", null, 0, 0, false);
        game.letters = counties.Select((c, i) => Clickable(c, game.level, 2 * (i % 6) - 5, 1 - 1.5f * (i / 6))).ToArray();
        foreach (GameObject county in game.letters) county.AddComponent<SpriteRenderer>();
        GameObject plate = Obj("plate", game.level, 0, 3.5f);
        game.carFirstLetters = Sequence("code", plate, -2, 0, codes);
        game.carNumbers = new[] { Sequence("digit1", plate, -1, 0, Digits), Sequence("digit2", plate, -0.5f, 0, Digits) };
        game.carLastLetters = new[] { Sequence("letter1", plate, 0.5f, 0, "S", "F"), Sequence("letter2", plate, 1, 0, "E", "U"), Sequence("letter3", plate, 1.5f, 0, "X", "C", "K", "T") };
        game.clockArrow = Obj("hand", Obj("clock", game.level, 7, 3)).transform;

        game.finalText = Obj("final text", null, 0, 2, false);
        game.singleScore = Obj("single score", game.finalText, 0, 0, false);
        game.multiScore = Obj("score", game.finalText, 0, 0, false);
        game.scoreNumbers = new[] { Sequence("tens", game.multiScore, 0, 0, Digits), Sequence("ones", game.multiScore, 0.5f, 0, Digits) };
        foreach (ObjectSequence number in game.scoreNumbers) number.gameObject.SetActive(false);
    }
}
