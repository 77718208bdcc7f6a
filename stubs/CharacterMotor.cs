// Stand-in for the engine's standard character motor (not the motor itself): each frame it moves
// its object along forward and right by the Vertical and Horizontal axes at movement.maxForwardSpeed.
using UnityEngine;

public class CharacterMotorMovement {
	public float maxForwardSpeed = 10.0f;
}

public class CharacterMotor : MonoBehaviour {
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	void Update () {
		Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
		transform.position = transform.position + move * movement.maxForwardSpeed * Time.deltaTime;
	}
}
