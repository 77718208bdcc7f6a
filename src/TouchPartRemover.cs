/*
 * On every frame a finger is down, casts a ray from the main camera through the first touch and
 * destroys the object it hits if that object is tagged Part.
 */
using UnityEngine;

public class TouchPartRemover : MonoBehaviour {
	
	void Update () {
	
		if (Input.touchCount > 0){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit = new RaycastHit(); 
				if (Physics.Raycast(ray,out hit)){
					Debug.Log(" You just hit " + hit.collider.gameObject.name);		
					if(hit.collider.tag == "Part"){
						Destroy(hit.transform.gameObject);
					}
				}
		}
	}
}
