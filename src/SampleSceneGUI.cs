/*
 * Draws two fixed text labels with the assigned skin on every GUI pass.
 */
using UnityEngine;

public class SampleSceneGUI : MonoBehaviour {
	public GUISkin mySkin;

	void OnGUI() {
		GUI.skin = mySkin;
		GUI.Label (new Rect(40, 10, 200, 20), "Camera rotate on/off");
		GUI.Label (new Rect(210, 10, 200, 20), "Background visibility");
	}
}
