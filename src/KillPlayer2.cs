/*
 * When an object named Player enters the trigger, loads scene "2" and destroys this object's
 * children.
 */
using UnityEngine;

public class KillPlayer2 : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
            if (other.gameObject.name == "Player") {
                Application.LoadLevel("2");
            foreach(Transform child in gameObject.transform) {
            Destroy (child.gameObject);
            }
			
			
			Debug.Log("Player was brutalized");
        }
    }
}
