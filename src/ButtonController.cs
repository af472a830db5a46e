/*
 * Shows its select object while hovered and keeps it shown on exit while isClicked is set.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public GameObject selectObject;

    public bool isClicked = false;

    private void OnMouseEnter()
    {
        selectObject.SetActive(true);
    }

    private void OnMouseExit()
    {
        if(!isClicked)
            selectObject.SetActive(false);
    }
}
