using UnityEngine;

public class EnemyAudioPlayer : MonoBehaviour {

	public GameObject enemy;
	public AudioClip soundEffect;
	
	// Update is called once per frame
	void Update () {
		// Restarts the clip whenever the enemy renders on any camera and nothing is playing.
		if (enemy.renderer.isVisible == true && audio.isPlaying == false)
		{
			audio.clip = soundEffect;
			audio.Play();
		}
	}
}
