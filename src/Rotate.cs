/*
 * Spins the object about its own up axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
public float speed = 10.0f;

 void  Update (){
transform.Rotate(Vector3.up, speed*Time.deltaTime); 
}
}
