/*
 * Reopens the chapter panel at the last shown index when the scene starts; -1 means none was open.
 */
using UnityEngine;

public class GeografieInterfaceRestore : MonoBehaviour {
    public static int lastCapitolIndex = -1;

    public GeografieCapitolInterface capInterface;
	// Use this for initialization
	void Start () {
        if (lastCapitolIndex == -1)
            return;
        capInterface.Show(lastCapitolIndex);
	}

}
