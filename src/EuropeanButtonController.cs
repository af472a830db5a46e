/*
 * Shows an object's first child while the mouse is over it and hides it on exit; objects without
 * children are left alone.
 */
using UnityEngine;

public class EuropeanButtonController : MonoBehaviour
{

    void OnMouseEnter()
    {
        if (gameObject.transform.childCount > 0)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }   
    }

    void OnMouseExit()
    {
        if (gameObject.transform.childCount > 0)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
