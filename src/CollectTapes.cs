/*
 * Loads scene "3" once no object tagged "Paper" remains.
 */
using UnityEngine;

public class CollectTapes : MonoBehaviour {
	
	void  Update (){
		if (GameObject.FindGameObjectsWithTag("Paper").Length <= 0)
			Application.LoadLevel("3");
	}
}
