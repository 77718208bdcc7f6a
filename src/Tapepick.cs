/*
 * Destroys this object when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class Tapepick : MonoBehaviour {
	
	public void  OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Player")
		{
			Destroy(this.gameObject);
		}
		
	}
}
