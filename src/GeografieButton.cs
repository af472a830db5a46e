/*
 * Turns a chapter button into a hover and click target. When the game is owned, or the object is
 * named "cap1" or "intro", hovering shows the over images and a click opens the chapter panel.
 * Otherwise the normal sprite is grayed and a click asks MainInterface to show its buy box. Both
 * paths turn on mouse-move capture so that enter and exit events arrive.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.CapitolInterface;

public class GeografieButton : MonoBehaviour {

    public GameObject normalSprite;
    public GameObject[] overImages;
    public GeografieCapitolInterface capitolControler;
    private MouseEventSystem mouseEventSystem;
    // Use this for initialization
	void Start () {
        if (MainInterface.ownsGame || gameObject.name == "cap1" || gameObject.name == "intro")
        {
           mouseEventSystem = gameObject.GetOrAddComponent<MouseEventSystem>();
           MouseEventProccessor.Instance.captureMouseMouveEvents = true;
           mouseEventSystem.MouseEvent += mouseEvent;
        }else{
           normalSprite.GetOrAddComponent<_2dxFX_GrayScale>();
           mouseEventSystem = gameObject.GetOrAddComponent<MouseEventSystem>();     
           MouseEventProccessor.Instance.captureMouseMouveEvents = true;
           mouseEventSystem.MouseEvent += showBuyBox;
        }
        // The over images start hidden whichever branch ran.
        foreach (GameObject g in overImages)
        {
            g.SetActive(false);
        }
	}

    private void showBuyBox(GameObject target, MouseEventType type)
    {
       if(type == MouseEventType.CLICK){
          FindObjectOfType<MainInterface>().showBuyBox(target, type);
       }
    }

    private void mouseEvent(GameObject target, MouseEventType type)
    {
        // While the chapter panel is open, hovers and clicks on the buttons behind it are ignored.
        if (capitolControler.gameObject.activeSelf)
            return;
        if(type == MouseEventType.ENTER)
        {
            foreach(GameObject g in overImages)
            {
                g.SetActive(true);
            }
        }

        if(type == MouseEventType.EXIT)
        {
            foreach(GameObject g in overImages)
            {
                g.SetActive(false);
            }
        }

        if(type == MouseEventType.CLICK)
        {
            // Reading clickBlock also clears it, so after Close only the first click that arrives
            // here is dropped. A later click calls Show with this object's name.
            if (capitolControler.clickBlock)
                return;
            capitolControler.Show(name);
        }
    }
	
}
