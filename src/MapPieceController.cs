/*
 * Shows one text child of textParent on hover. The text is chosen by the object's name: a piece
 * named "3" shows child index 2, and all other children are hidden first.
 */
using UnityEngine;

public class MapPieceController : MonoBehaviour
{
	public GameObject textParent;
	private int thisIndex;

	private void Start()
	{
		thisIndex = int.Parse(gameObject.name)-1;
	}
	private void OnMouseEnter()
	{
        if (textParent == null)
            return;
        foreach (Transform child in textParent.transform)
        {
            child.gameObject.SetActive(false);
        }
		textParent.transform.GetChild(thisIndex).gameObject.SetActive(true);
	}
}
