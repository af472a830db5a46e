/*
 * Runs the chapter panel. Show activates the panel and only the chosen entry of capitole, stores
 * the index in GeografieInterfaceRestore, and hides whichever arrow would step past an end. The
 * arrows step one chapter at a time. Close hides everything, resets the stored index to -1 and
 * arms a one-shot click block that the chapter buttons read.
 */
using UnityEngine.UI;
using UnityEngine;

public class GeografieCapitolInterface : MonoBehaviour {

    public Button LeftArrow;
    public Button RightArrow;
    public Button closeButton;

    public GameObject[] capitole;

    private int currentCapitolIndex;

    private bool _clickBlock = false;

    /// <summary>
    /// The getter returns the flag and clears it, so only one caller sees each true.
    /// </summary>
    public bool clickBlock
    {
        get
        {
            bool result = _clickBlock;
            _clickBlock = false;
            return result;
        }
    }
	// Use this for initialization
	void Start () {
        closeButton.onClick.AddListener(Close);
        LeftArrow.onClick.AddListener(goLeft);
        RightArrow.onClick.AddListener(goRight);
	}

    public void goLeft()
    {
        if (currentCapitolIndex - 1 < 0)
            return;
        Show(currentCapitolIndex - 1);
    }

    public void goRight()
    {
        if (currentCapitolIndex + 1 >= capitole.Length)
            return;
        Show(currentCapitolIndex + 1);
    }

    public void HideAll()
    {
        foreach(GameObject g in capitole)
        {
            g.SetActive(false);
        }
    }

    public void Close()
    {
        HideAll();
        _clickBlock = true;
        gameObject.SetActive(false);
        GeografieInterfaceRestore.lastCapitolIndex = -1;
    }

    public void Show(string buttonName)
    {
        // The fourth character of the name is the chapter digit, so "cap3" opens index 2. Only
        // single-digit chapter numbers parse this way.
        Show(int.Parse(buttonName[3].ToString()) - 1);
    }

    public void Show(int capitolIndex)
    {
        gameObject.SetActive(true);
        GeografieInterfaceRestore.lastCapitolIndex = capitolIndex;
        HideAll();
        capitole[capitolIndex].SetActive(true);
        currentCapitolIndex = capitolIndex;

        if (capitolIndex == 0)
            LeftArrow.gameObject.SetActive(false);
        else
            LeftArrow.gameObject.SetActive(true);
        if (capitolIndex == capitole.Length -1 )
            RightArrow.gameObject.SetActive(false);
        else
            RightArrow.gameObject.SetActive(true);
            
    }
	
}
