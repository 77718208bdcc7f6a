/*
 * Each click on this collider toggles the referenced animation between stopped and playing,
 * tracking the state in myCheck.
 */
using UnityEngine;

public class StopCAM : MonoBehaviour {
	public bool myCheck = true;
	public Animation camAnim;
	
	bool  OnMouseDown (){
		
		if (myCheck == true)
		{
			camAnim.animation.Stop ();
			myCheck = false;
			return  myCheck;
		}
		else if (myCheck == false)
		{
			camAnim.animation.Play ();
			myCheck = true;
			return  myCheck;
		}
		return false;
	}
}
