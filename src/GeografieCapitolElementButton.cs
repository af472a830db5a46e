/*
 * Starts a video from a chapter element's button: the chapter number and element ID build a movie
 * file name and a second name for MovieConfig.Create, then the VideoPlayer scene is loaded.
 */
using EduUtils.Interface.Navigation;
using EduUtils.Interface.CapitolInterface;
using EduUtils.Interface;
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Element))]
[RequireComponent(typeof(Button))]
public class GeografieCapitolElementButton : MonoBehaviour {
	public int capitolNumber;
	private Element attachedElement;
	private Button attachedButton;
	// Use this for initialization
	void Start () {
		attachedElement = gameObject.GetComponent<Element>();
		attachedButton = gameObject.GetComponent<Button>();
		attachedButton.onClick.AddListener(doButtonClick);
    }
	
	private void doButtonClick()
	{
        // A non-empty sceneToLoad means a load is already pending, so repeated clicks are dropped.
        if (Navigator.getInstance().sceneToLoad != "")
            return;

        // For chapter 2, element 3, a VIDEO element passes "cap2part3.mp4" and "Interface". Any
        // other type passes "c2i3.mp4" and "cap2game3".
        if (attachedElement.type == ElementType.VIDEO) {
            MovieConfig.Create ("cap" + capitolNumber + "part" + attachedElement.ElementID + ".mp4", "Interface");            
			Navigator.getInstance().LoadLevel("VideoPlayer");
		}else{
            MovieConfig.Create ("c" + capitolNumber + "i" +attachedElement.ElementID+ ".mp4", "cap" +capitolNumber+"game"+attachedElement.ElementID);
			Navigator.getInstance().LoadLevel("VideoPlayer");
		}
	}
}
