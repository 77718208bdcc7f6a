using UnityEngine;
using System.Collections;

public class PlayClipThenDestroy : MonoBehaviour {
	public AudioClip playClip;

	/// <summary>
	/// Any collider entering restarts the clip and destroys the object 16 seconds later.
	/// </summary>
	IEnumerator OnTriggerEnter () {
		// Assign sound clip to the audio component
				audio.clip = playClip;
		// Play the sound
				audio.Play ();
		// Delay destroy probably same as sound clips total playback time
				yield return new WaitForSeconds (16);
		// after waiting for sound to finish playing, destroy the object
				Object.Destroy (gameObject);
		}
}
