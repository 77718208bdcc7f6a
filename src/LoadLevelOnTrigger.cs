/*
 * Any collider entering this trigger loads scene "2".
 */
using UnityEngine;

public class LoadLevelOnTrigger : MonoBehaviour {

	void  OnTriggerEnter (){
		Application.LoadLevel("2");
	}
}
