/*
 * Loads scene "6" when exactly one touch has just begun.
 */
using UnityEngine;

public class TouchLevelLoader : MonoBehaviour {

	void  Update (){
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
				Application.LoadLevel("6");
		}
	}
}
