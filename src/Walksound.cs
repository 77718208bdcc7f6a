/*
 * Plays footstep sounds and sets the motor's top speed from shift keys and movement input. Each
 * frame SetSpeed picks walk or run speed, then a grounded controller runs PlayFootsteps.
 * PlayFootsteps chooses a clip and replays it at a fixed interval using two timers. Leaving the
 * ground zeroes both timers.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class Walksound : MonoBehaviour
{
	public AudioClip walk;
	public AudioClip run;
	

	public float walkAudioSpeed=0.4f;
	public float runAudioSpeed=0.2f;
	
	private float walkAudioTimer;
	private float runAudioTimer;
	
	public bool isWalking;
	public bool isRunning;

	
	
	public float walkSpeed = 7;
	public float runSpeed = 20;
	
	
	private CharacterController chCtrl;
	private CharacterMotor chMotor;
	
	void Start()
	{
		chCtrl = GetComponent(typeof(CharacterController)) as CharacterController;
		chMotor = GetComponent(typeof(CharacterMotor)) as CharacterMotor;
	}
	
	void Update()
	{
		SetSpeed();	
		
		if(chCtrl.isGrounded) {
			PlayFootsteps();
		}
		else {
			// After landing, the next step sound waits a full interval, since the timers restart
			// from zero.
			walkAudioTimer = 0;
			runAudioTimer = 0;
		}
		
	}
	
	public void SetSpeed()
	{
		float targetSpeed = walkSpeed;
			
		// Run speed applies only while grounded with either shift key held; otherwise the top
		// forward speed is walkSpeed.
		if(chCtrl.isGrounded && (Input.GetKey("left shift")||Input.GetKey("right shift")))
			targetSpeed = runSpeed;
		
		chMotor.movement.maxForwardSpeed = targetSpeed;
	}
	
	public void PlayFootsteps()
	{

				// Check if we are running or walking so we play the correct audio
		if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0) {
						if (Input.GetKey ("left shift") || Input.GetKey ("right shift")) {

								isWalking = false;
								isRunning = true;
						} else {
								isWalking = true;
								isRunning = false;
						}
		} else {
						isWalking = false;
						isRunning = false;
				}
		
		
	
		
		// Play correct audio
		if(isWalking) {
			// Switching clips stops the one playing so the new clip starts on the next interval.
			if (audio.clip != walk) {
				audio.Stop();
				audio.clip = walk;
			}
			// Replays the walk clip once more than 0.4 s has passed; both timers keep counting on
			// every grounded frame.
			if(walkAudioTimer > walkAudioSpeed){
				audio.Stop();
				audio.Play();
				walkAudioTimer =0;
			}
		}
		else if(isRunning) {
			if (audio.clip != run) {
				audio.Stop();
				audio.clip = run;
			}
			// Running uses the shorter 0.2 s interval, so steps sound twice as often.
			if(runAudioTimer > runAudioSpeed){
			
				audio.Stop();
				audio.Play();
				runAudioTimer =0;
			}
		}else{
			// With no movement input, any clip stops at once.
			audio.Stop();
			
		}		
		walkAudioTimer += Time.deltaTime;
		runAudioTimer += Time.deltaTime;
	}
	
}
