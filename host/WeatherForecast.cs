// Scene cap2game2: WeatherForecast. Eight map squares zone0..zone7; the side bar's buttons
// symbol1..symbol3 each show one child of help line, sun, rain, so weather 1 is sun and 2 is rain,
// and every round each of the three is on a button. A square's temperature box holds its number,
// minus sign, plus, minus and ok buttons and its thermometer.
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The order sets the weather numbers: index 0 is the help line, 1 is sun and 2 is rain, and
    /// every symbol button and the symbol prefab get one child per entry in this order.
    /// </summary>
    static readonly string[] Weathers = { "help line", "sun", "rain" };

    static void WeatherForecast()
    {
        var game = Obj("weather forecast").AddComponent<WeatherForecast>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("click");
        // Range(1, 24) yields 1 to 24, so the clips are forecast1 through forecast24.
        game.voicesFX = Enumerable.Range(1, 24).Select(i => Clip("forecast" + i, 2)).ToArray();

        GameObject presenter = Obj("presenter", null, 6, -3);
        presenter.AddComponent<SpriteRenderer>();
        game.presenterAnimator = presenter.AddComponent<Animator>();
        game.idlePresenterSprite = new Sprite { name = "talk off" };
        game.relistenButton = Clickable("relisten", null, 8, -4);

        game.sideBar = Obj("side bar", null, -12, 0).transform;
        game.symbolSelects = new GameObject[3];
        for (int i = 0; i < 3; i++)
            game.symbolSelects[i] = Clickable("symbol" + (i + 1), game.sideBar.gameObject, 0, 2 - 2 * i).AddComponent<ObjectSequence>().gameObject;
        foreach (GameObject symbol in game.symbolSelects)
            foreach (string weather in Weathers) Obj(weather, symbol);
        // The prefab is built with the same Weathers children, so a weather number picks the same
        // child here as on a side-bar button.
        game.symbolPrefab = Engine.MakePrefab(Sequence("symbol", null, 0, 0, Weathers).gameObject);

        // One count sizes every array below; index i in each of them belongs to the same square.
        int zones = 8;
        game.squares = new GameObject[zones];
        game.tempratures = new GameObject[zones];
        game.temperatureBars = new Transform[zones];
        game.temperaturePlusButtons = new GameObject[zones];
        game.temperatureMinusButtons = new GameObject[zones];
        game.temperatureOKButtons = new GameObject[zones];
        game.temperatureMinusSigns = new GameObject[zones];
        game.temperatureNumbers = new ObjectSequence[zones];
        // For zone 3 the data is {2, -1, 1, 6, 1, -3}, read in pairs as weather and temperature:
        // (2, -1), (1, 6), (1, -3).
        game.weatherQuestionsData = new MultiDimensionalIntArray[zones];
        for (int i = 0; i < zones; i++)
        {
            // Four squares per row: i % 4 gives x of -4, -2, 0 and 2, and i / 4 gives y of 2 for
            // zones 0 to 3 and -1 for zones 4 to 7.
            GameObject square = game.squares[i] = Clickable("zone" + i, null, 2 * (i % 4) - 4, 2 - 3 * (i / 4));
            Obj("help line", square, 0, 0, false);
            GameObject box = game.tempratures[i] = Obj("box", square, 0.5f, 0, false);
            box.AddComponent<SpriteRenderer>();
            game.temperatureMinusSigns[i] = Obj("minus sign", box, -0.2f, 0, false);
            game.temperatureNumbers[i] = Sequence("number", box, 0, 0, Digits);
            game.temperaturePlusButtons[i] = TemperatureButton("plus", box, 0.6f, 0.6f);
            game.temperatureMinusButtons[i] = TemperatureButton("minus", box, 0.6f, -0.6f);
            game.temperatureOKButtons[i] = TemperatureButton("ok", box, -0.6f, -0.6f);
            game.temperatureBars[i] = Obj("bar", Obj("thermometer", box, -0.6f, 0.6f)).transform;
            // The bar starts at half its height.
            game.temperatureBars[i].localScale = new Vector3(1, 0.5f, 1);
            // Weather 1 or 2 and a temperature from -9 to 9 for each of the zone's three forecasts.
            game.weatherQuestionsData[i] = new MultiDimensionalIntArray { elements = new[] { 1 + i % 2, i - 4, 2 - i % 2, 9 - i, 1, -9 + 2 * i } };
        }
        game.goodEffectPrefab = Effect("sparkles");
    }

    /// <summary>
    /// Builds one clickable button inside a square's temperature box, with its normal look shown
    /// and its clicked look hidden, and returns it.
    /// </summary>
    static GameObject TemperatureButton(string name, GameObject box, float x, float y)
    {
        GameObject button = Clickable(name, box, x, y);
        var look = button.AddComponent<TemperatureButtonController>();
        look.normalButton = Obj("normal", button);
        look.clickedButton = Obj("clicked", button, 0, 0, false);
        return button;
    }
}
