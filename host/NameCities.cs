// Scene cap4game1: NameCities on three maps of five cities. The city to find shows under ask1..ask3
// ("find Cluj"); a city found shows its label. The clock turns once in 60 s, then the final text
// shows the score.
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    static void NameCities()
    {
        string[][] maps = { new[] { "Cluj", "Iasi", "Brasov", "Sibiu", "Oradea" }, new[] { "Paris", "Lyon", "Nantes", "Lille", "Nice" }, new[] { "Rome", "Milan", "Turin", "Naples", "Genoa" } };
        var game = Obj("name cities").AddComponent<NameCities>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.goodEffectPrefab = Effect("sparkles");
        // clockArrow is the hand, a child of the clock at (7, 3), not the clock itself.
        game.clockArrow = Obj("hand", Obj("clock", null, 7, 3)).transform;
        game.maps = new GameObject[maps.Length];
        game.cities = new MultiDimensionalGameObjectArray[maps.Length];
        game.cityTexts = new MultiDimensionalGameObjectArray[maps.Length];
        game.citiesToAsk = new ObjectSequence[maps.Length];
        for (int m = 0; m < maps.Length; m++)
        {
            // Every map starts hidden; map index m is named map1 to map3.
            GameObject map = game.maps[m] = Obj("map" + (m + 1), null, 0, 0, false);
            // Cities lie along the map's y 0 at x -4, -2, 0, 2 and 4, so city i sits at 2i - 4.
            game.cities[m] = new MultiDimensionalGameObjectArray { elements = maps[m].Select((c, i) => Clickable(c, map, 2 * i - 4, 0)).ToArray() };
            foreach (GameObject city in game.cities[m].elements)
            {
                Obj("dot", city);
                Obj("found", city, 0, 0, false);
                // Each city's ObjectSequence is added only after its dot and found children exist.
                city.AddComponent<ObjectSequence>();
            }
            GameObject labels = Obj("labels" + (m + 1), null, 0, -1, false);
            // Labels reuse their cities' x under a hidden parent at y -1, so label i lines up
            // under city i.
            game.cityTexts[m] = new MultiDimensionalGameObjectArray { elements = maps[m].Select((c, i) => Obj(c + " label", labels, 2 * i - 4, 0, false)).ToArray() };
            // Each ask sequence holds one "find" child per city, in map order, and is hidden right
            // after Sequence has shown its first child.
            game.citiesToAsk[m] = Sequence("ask" + (m + 1), null, 0, 4, maps[m].Select(c => "find " + c).ToArray());
            game.citiesToAsk[m].gameObject.SetActive(false);
        }
        game.finalText = Obj("final text", null, 0, 2, false);
        // Two digit sequences, tens at x 0 and ones at x 0.5, each with children "0" to "9", so a
        // child's index is its digit.
        game.finalTextNumbers = new[] { Sequence("tens", game.finalText, 0, 0, Digits), Sequence("ones", game.finalText, 0.5f, 0, Digits) };
        game.finalTextWithScoreOne = Obj("final text score one", null, 0, 2, false);
    }
}
