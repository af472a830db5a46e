/*
 * Returns to the "Interface" scene on click. canExit stops repeated clicks from starting more than
 * one load, and subclasses may override doExit to change what exiting does.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface.Navigation;
public class GeografieGameCloseButton : MonoBehaviour {

    protected bool canExit = true;
	// Use this for initialization
	public void Start () {
		gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += handleCloseGame;
	}

	protected void handleCloseGame(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK)
		{
			doExit();
		}
	}
	
    protected virtual void doExit()
    {
        if (canExit)
        {
            canExit = false;
            Navigator.getInstance().LoadLevel("Interface");
        }
    }
	// Update is called once per frame
	protected void Update () {
		
	}
}
