using UnityEngine;

public class loadingimage : MonoBehaviour {
	public AsyncOperation async;

	// Use this for initialization
	void Start () {
	// Starts loading scene "1" in the background as soon as this object exists.
	async = Application.LoadLevelAsync("1");
	}
}
