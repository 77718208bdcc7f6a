using UnityEngine;

public class CollectTapes : MonoBehaviour {
	
	/// <summary>
	/// Loads scene "3" once no object tagged "Paper" remains; the search runs every frame.
	/// </summary>
	void  Update (){
		GameObject[] tagSearch;
		tagSearch = GameObject.FindGameObjectsWithTag("Paper");
		if (tagSearch.Length <= 0)
			Application.LoadLevel("3");
	}
}
