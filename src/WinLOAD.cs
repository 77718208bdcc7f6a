/*
 * Loads scene "2" when exactly one touch has just begun.
 */
using UnityEngine;

public class WinLOAD : MonoBehaviour {
	void  Update (){
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			Application.LoadLevel("2");
		}
	}
}
