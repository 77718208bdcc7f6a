/*
 * Hides the assigned object at start, shows it when anything enters the trigger, then destroys it
 * after Seconds.
 */
using UnityEngine;
using System.Collections;

public class RevealThenDestroy : MonoBehaviour {
	public GameObject gameobject;
	public float Seconds = 1f;

	void Start(){
		gameobject.renderer.enabled = false;	
	}

	void OnTriggerEnter(Collider col){
		gameobject.renderer.enabled = true;
		StartCoroutine(Destroy());
	}
	 
	IEnumerator Destroy(){
		yield return new WaitForSeconds(Seconds);
		Destroy(gameobject);
	}
		
}
