// Stand-in for the maker's utility library, interface part (EduUtils.Interface and children): the
// main menu's purchase check and buy box, the movie settings, chapter elements, scene navigation
// and the virtual book's area types. The purchase check answers unpaid.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EduUtils.Interface
{
    public class MainInterface : MonoBehaviour
    {
        public GameObject buyBox;

        // No purchase exists here: false, and only a test's own call may set it.
        public static bool ownsGame { get; internal set; }

        // Shows the buy box; nothing is sold.
        public void showBuyBox(GameObject target, Events.MouseEventType type) { buyBox.SetActive(true); }
    }

    // What the VideoPlayer scene plays, and the scene it goes to after.
    public static class MovieConfig
    {
        public static string movie { get; private set; }
        public static string nextScene { get; private set; }

        public static void Create(string movie, string nextScene)
        {
            MovieConfig.movie = movie;
            MovieConfig.nextScene = nextScene;
        }
    }

    namespace CapitolInterface
    {
        public enum ElementType { VIDEO, GAME }

        public class Element : MonoBehaviour
        {
            public ElementType type;
            public int ElementID;
        }
    }

    namespace Navigation
    {
        // One instance, kept across scenes; a level loads on the frame after LoadLevel.
        public class Navigator : MonoBehaviour
        {
            static Navigator instance;
            long requested;
            public string sceneToLoad { get; private set; } = "";
            public string currentScene { get { return SceneManager.current; } }

            public static Navigator getInstance()
            {
                if (instance == null)
                {
                    var holder = new GameObject("Navigator") { hidden = true };
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<Navigator>();
                }
                return instance;
            }

            public void LoadLevel(string name)
            {
                sceneToLoad = name;
                requested = Engine.frames;
            }

            void Update()
            {
                if (sceneToLoad == "" || requested == Engine.frames) return;
                SceneManager.LoadScene(sceneToLoad);
                sceneToLoad = "";
            }
        }
    }

    namespace VirtualRevista.Areas.Internal
    {
        public abstract class AbstractMetadataGenerator : ScriptableObject
        {
            public abstract string Generate(DrawnArea area, int leftPageNumber, int indexOnPage);
            public abstract void Reset();
        }

        public class DrawnArea
        {
            public enum PageSide { Left, Right }
            public PageSide Side { get; set; }
        }
    }
}

namespace EduUtils.ThreadTracker
{
    internal static class Placeholder
    {
    }
}
