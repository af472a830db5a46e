// The host's scenes, built from blank placeholders with just the objects, children, components and
// field values that the scripts use; clickables get a 1 x 1 BoxCollider2D at their own place.
using System;
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Interface.CapitolInterface;
using EduUtils.Interface.Navigation;
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        // Maps each loadable scene name to its builder; cap1game1 to cap5game2 are the games.
        SceneManager.Register("Interface", Interface);
        // The VideoPlayer scene holds only a MoviePlayer.
        SceneManager.Register("VideoPlayer", () => Obj("video player").AddComponent<MoviePlayer>());
        SceneManager.Register("endGame", EndGame);
        SceneManager.Register("Book", Book);
        SceneManager.Register("cap1game1", FindRooms);
        SceneManager.Register("cap1game2", TreasureFinder);
        SceneManager.Register("cap2game1", PlanetHopping);
        SceneManager.Register("cap2game2", WeatherForecast);
        SceneManager.Register("cap3game1", RiverSailing);
        SceneManager.Register("cap3game2", RecreateMap);
        SceneManager.Register("cap4game1", NameCities);
        SceneManager.Register("cap4game2", FindRegions);
        SceneManager.Register("cap5game1", FindRegionByCarNumber);
        SceneManager.Register("cap5game2", NameEuropeanCountries);
    }

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so x and y are relative to the parent:
        // Obj("done", button) sits on the button.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        // Activation comes last, after the object is parented and placed.
        g.SetActive(active);
        return g;
    }

    public static GameObject Clickable(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = Obj(name, parent, x, y, active);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    // What every game has: the close button and its lives.
    public static LifeHUD Game(int lives)
    {
        // The close button sits at (8, 4.5); lives at (-8, 4.5) hold life1 to lifeN at local x 0
        // to N - 1, so Game(3) gives x 0, 1 and 2.
        Clickable("close", null, 8, 4.5f).AddComponent<GeografieGameCloseButton>();
        GameObject hud = Obj("lives", null, -8, 4.5f);
        for (int i = 1; i <= lives; i++) Obj("life" + i, hud, i - 1, 0);
        // LifeHUD is added only after its life children exist.
        return hud.AddComponent<LifeHUD>();
    }

    public static ParticleSystemCleaner Effect(string name)
    {
        // The effect object is built and passed to Engine.MakePrefab, and its result goes to the
        // caller.
        return Engine.MakePrefab(Obj(name).AddComponent<ParticleSystemCleaner>());
    }

    // An ObjectSequence whose children bear the names given, showing the first.
    public static ObjectSequence Sequence(string name, GameObject parent, float x, float y, params string[] children)
    {
        // The children are made before the ObjectSequence is added, then setCurrentChildIndex(0)
        // picks the first.
        GameObject g = Obj(name, parent, x, y);
        foreach (string child in children) Obj(child, g);
        var sequence = g.AddComponent<ObjectSequence>();
        sequence.setCurrentChildIndex(0);
        return sequence;
    }

    /// <summary>
    /// Index equals digit: Digits[7] is "7".
    /// </summary>
    public static readonly string[] Digits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    /// <summary>
    /// Clips default to one second; the background clips get 60.
    /// </summary>
    public static AudioClip Clip(string name, float length = 1) { return new AudioClip { name = name, length = length }; }
    /// <summary>
    /// Names count from 1: Clips("voice", 3) gives voice1, voice2 and voice3, each one second long.
    /// </summary>
    public static AudioClip[] Clips(string name, int count) { return Enumerable.Range(1, count).Select(i => Clip(name + i)).ToArray(); }

    static void Interface()
    {
        Obj("background");
        // The buy box starts hidden and is handed to MainInterface.
        GameObject buyBox = Obj("buy box", null, 0, 0, false);
        Obj("main interface").AddComponent<MainInterface>().buyBox = buyBox;

        // The chapter panel starts hidden at y -2; its arrows and close button are Buttons on
        // clickables inside it.
        GameObject panel = Obj("panel", null, 0, -2, false);
        var chapters = panel.AddComponent<GeografieCapitolInterface>();
        chapters.LeftArrow = Clickable("left", panel, -6, 0).AddComponent<Button>();
        chapters.RightArrow = Clickable("right", panel, 6, 0).AddComponent<Button>();
        chapters.closeButton = Clickable("close", panel, 6, 4).AddComponent<Button>();
        chapters.capitole = new GameObject[5];
        for (int n = 1; n <= 5; n++)
        {
            // capitole[n - 1] holds chapter n, so chapter 1 is index 0.
            GameObject chapter = chapters.capitole[n - 1] = Obj("chapter" + n, panel);
            // Within a chapter, video at x -3 and game1 at x 0 share ElementID 1 but differ in
            // type; game2 at x 3 has ID 2.
            Element(chapter, "video", -3, n, ElementType.VIDEO, 1);
            Element(chapter, "game1", 0, n, ElementType.GAME, 1);
            Element(chapter, "game2", 3, n, ElementType.GAME, 2);

            // Chapter buttons cap1 to cap5 sit at y 2 and x -4 to 4 in steps of 2 (2n - 6), all
            // pointing at the same panel controller.
            GameObject button = Clickable("cap" + n, null, 2 * n - 6, 2);
            var menuButton = button.AddComponent<GeografieButton>();
            menuButton.normalSprite = Obj("normal", button);
            menuButton.overImages = new[] { Obj("over", button) };
            menuButton.capitolControler = chapters;
        }
        Obj("restore").AddComponent<GeografieInterfaceRestore>().capInterface = chapters;
        // The init-complete event only logs whether the services are ready.
        Obj("game services").AddComponent<UGSInit>().UGSInitComplete += ready => Debug.Log("game services ready: " + ready);
    }

    static void Element(GameObject chapter, string name, float x, int chapterNumber, ElementType type, int id)
    {
        // Each element is a clickable under its chapter with Element, Button and the chapter's
        // number on GeografieCapitolElementButton.
        GameObject g = Clickable(name, chapter, x, 0);
        Element element = g.AddComponent<Element>();
        element.type = type;
        element.ElementID = id;
        g.AddComponent<Button>();
        g.AddComponent<GeografieCapitolElementButton>().capitolNumber = chapterNumber;
    }

    // Prints the movie, lets it play, then goes where MovieConfig says.
    class MoviePlayer : MonoBehaviour
    {
        void Start()
        {
            Debug.Log("movie: " + MovieConfig.movie);
            // Invoke finds Done by its name after two seconds, so renaming Done means changing
            // this string too.
            Invoke("Done", 2);
        }

        /// <summary>
        /// The next scene is read from MovieConfig.nextScene when Done runs, not when the movie
        /// starts.
        /// </summary>
        void Done() { Navigator.getInstance().LoadLevel(MovieConfig.nextScene); }
    }

    static void EndGame()
    {
        var end = Obj("end screen").AddComponent<GeografieEndGame>();
        end.goodIcon = Obj("good icon", end.gameObject);
        end.badIcon = Obj("bad icon", end.gameObject);
        end.continueBtn = Clickable("continue", end.gameObject, 2, -3);
        end.restartBtn = Clickable("restart", end.gameObject, -2, -3);
        // As many bad sounds as good ones: the bad one is picked with the good ones' randomizer.
        end.goodSounds = Clips("good", 2);
        end.badSounds = Clips("bad", 2);
    }

    // Page 4 on the left, page 5 on the right, two areas a page.
    static void Book()
    {
        // One generator serves all four areas.
        var metadata = new VirtualBookMetadataGenerator();
        foreach (DrawnArea.PageSide side in new[] { DrawnArea.PageSide.Left, DrawnArea.PageSide.Right })
            for (int i = 0; i < 2; i++)
            {
                // Names are the side in lower case plus 1 or 2: left1, left2, right1, right2.
                var area = Obj(side.ToString().ToLower() + (i + 1)).AddComponent<ClickablePageArea>();
                // Left areas start at x -4 and right ones at x 1; area 1 at y 1, area 2 at y -1,
                // each 2 by 1.5; Generate gets a DrawnArea with only Side set, 4 and the index.
                area.InitArea(new Rect(side == DrawnArea.PageSide.Left ? -4 : 1, 1 - 2 * i, 2, 1.5f), metadata.Generate(new DrawnArea { Side = side }, 4, i));
                // Both events only log the data they pass.
                area.OnAreaClick += data => Debug.Log("area: " + data);
                area.OnAreaOver += data => Debug.Log("over: " + data);
            }
    }
}
