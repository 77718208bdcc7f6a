/*
 * Starts loading scene "5" in the background as soon as this object starts.
 */
using UnityEngine;

public class LevelFiveLoader : MonoBehaviour {

	void Start () {
	Application.LoadLevelAsync("5");
	}
}
