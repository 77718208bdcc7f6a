/*
 * Loads scene "2" on every frame while cont equals 2.
 */
using UnityEngine;

public class Win : MonoBehaviour {

	public int cont;
	public string levelNumber;
	
	void Update (){
		if(cont == 2){
			Application.LoadLevel("2");
		}
	}
}
