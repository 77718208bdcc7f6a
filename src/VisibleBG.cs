/*
 * Each click toggles BG's active state; myCheck true means BG is shown, and the new state is
 * returned.
 */
using UnityEngine;

public class VisibleBG : MonoBehaviour {
	public bool myCheck = true;
	public GameObject BG;
	
	bool  OnMouseDown (){
		
		if (myCheck == true)
		{
			BG.SetActive(false);
			myCheck = false;
			return  myCheck;
		}
		else
		{
			if (myCheck == false)
			{
				BG.SetActive(true);
				myCheck = true;
			}
			return  myCheck;
		}
	}
}
