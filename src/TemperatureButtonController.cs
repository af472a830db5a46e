/*
 * Swaps a button's normal object for its clicked object for a tenth of a second, then swaps them
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TemperatureButtonController : MonoBehaviour
{
	public GameObject normalButton;
	public GameObject clickedButton;

	public IEnumerator ClickButton ()
	{
		clickedButton.SetActive (true);
		normalButton.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		normalButton.SetActive (true);
		clickedButton.SetActive (false);
	}
}
