/*
 * Runs a pursuer that closes in while the player looks away and freezes while the player can see
 * it, draining a health value meanwhile. Each Update first compares the player's facing with the
 * direction to the enemy. Below offscreenDotRange the enemy moves and health regenerates.
 * Otherwise CheckIfVisible chooses between stopping with damage and moving or halting by range.
 * CheckDistance and CheckMaxVisibleRange both write isInRange against different radii, so it is
 * read right after the check that set it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class EnemyChase : MonoBehaviour
{
	
	//PLAYER+BOTS
	public Transform thePlayer;
	private Transform theEnemy;
	public float speed = 5.0f;
	//PLAYER+BOTS
	//CONE OF VISION
	public bool isOffScreen;
	public float offscreenDotRange = 0.7f;
	public bool isVisible;
	public float visibleDotRange = 0.8f;
	//CONE OF VISION
	//DISTANCE CHECK
	public bool isInRange;
	/// <summary>
	/// Stop radius for MoveEnemy: at 24 the squared threshold is 576, so the enemy halts once it is
	/// closer than 24 units.
	/// </summary>
	public float followDistance = 24f;
	public float maxVisibleDistance = 25f;
	public float reduceDistAmt = 3.1f;
	private float sqrDist;
	//DISTANCE CHECK
	//HEALTH CHECK
	public float health = 100f;
	public float damage = 20f;
	//HEALTH CHECK
	//SOUND
	public AudioClip enemySightedSFX;
	/// <summary>
	/// Limits the sighting clip to one play per sighting; only Update's in-view-but-not-visible
	/// branch clears it.
	/// </summary>
	private bool hasPlayedSeenSound;
	//SOUND
	
	private float colDist = 5f;
	
	void Start()
	{
		// Falls back to a scene object named Player when none is set in the inspector; theEnemy
		// caches this transform for every later check.
		if (thePlayer == null)
			thePlayer = GameObject.Find("Player").transform;
		theEnemy = transform;
		
	}
	
	void Update()
	{
		
		CheckIfOffScreen ();
		if (isOffScreen == true)
		{
			MoveEnemy ();
			RestoreHealth ();
		}
		
		else
		{
			CheckIfVisible ();
			
			// A facing dot between 0.7 and 0.8 is neither off screen nor visible, so it always
			// takes the else branch below.
			if (isVisible == true)
			{
				DeductHealth ();
				StopEnemy();
				if (hasPlayedSeenSound == false)
					AudioSource.PlayClipAtPoint(enemySightedSFX, thePlayer.position);
				hasPlayedSeenSound = true;
			}
			
			else
			{
				// Example: a dot of 0.75 at 30 units gives isInRange false, so the enemy keeps
				// closing in while the player roughly faces it.
				CheckMaxVisibleRange ();
				if (isInRange == false)
				{
					MoveEnemy ();
				}
				else
				{
					StopEnemy();
				}
				hasPlayedSeenSound = false;
			}
		}
		
	}
	
	public void DeductHealth()
	{
		// Scaled by frame time, so the default 20 per second drains a full 100 in five seconds of
		// unbroken sight.
		health -= damage * Time.deltaTime;
		if (health <= 0)
		{
			health = 0;
			Debug.Log ("YOU ARE OUT OF HEALTH !");
		}
	}
	
	public void RestoreHealth()
	{
		health += damage * Time.deltaTime;
		if (health >= 100)
			health = 100;
	}
	
	public void CheckIfOffScreen()
	{
		Vector3 lhs = thePlayer.forward.normalized;
		Vector3 rhs = (theEnemy.position - thePlayer.position).normalized;
		// The dot of two unit vectors is the cosine of their angle; 0.7 is about 45 degrees off
		// the player's facing.
		float dotProduct = Vector3.Dot(lhs, rhs);
		if (dotProduct < offscreenDotRange)
			isOffScreen = true;
		else
			isOffScreen = false;
	}
	
	public void MoveEnemy()
	{
		CheckDistance ();
		if (isInRange == false)
		{
			// Clears horizontal velocity but keeps y, so falling continues while the transform
			// drives the motion below.
			GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
			
			Vector3 lookAtDirection = (thePlayer.position - theEnemy.position).normalized;
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast (theEnemy.position, theEnemy.forward, out hit, colDist))
			{
				// Any other object within 5 units ahead adds its surface normal times 20, which
				// outweighs the unit direction to the player and steers the enemy off the
				// obstacle.
				if (hit.collider.gameObject.name != "Player" && hit.collider.gameObject.name != "Terrain")
					lookAtDirection += (hit.normal * 20.0f);
			}
			
			Quaternion targetRotation = Quaternion.LookRotation(lookAtDirection);
			// Slerp by frame time turns only part of the way each frame, and the step follows the
			// current facing, not the target.
			theEnemy.rotation = Quaternion.Slerp(theEnemy.rotation, targetRotation, Time.deltaTime);
			theEnemy.position = theEnemy.position + theEnemy.forward * speed * Time.deltaTime;
		}
		else
		{
			StopEnemy();
			
		}
	}
	
	public void StopEnemy()
	{
		transform.LookAt(thePlayer);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
	
	public void CheckIfVisible()
	{
		
		Vector3 lhs = thePlayer.forward.normalized;
		Vector3 rhs = (theEnemy.position - thePlayer.position).normalized;
		float dotProduct = Vector3.Dot(lhs, rhs);
		
		
		// isVisible is set true only by a line of sight reaching "Player"; a blocked line clears it.
		if (dotProduct > visibleDotRange)
		{
			CheckMaxVisibleRange ();
			if (isInRange == true)
			{
				
				isVisible = false;
				RaycastHit hit = new RaycastHit();
				// The line starts 1.75 units up and one unit along the enemy's facing; the first
				// collider it hits must be named Player.
				if (Physics.Linecast((theEnemy.position + (Vector3.up * 1.75f) + theEnemy.forward), thePlayer.position, out hit))
				{
					Debug.Log ("Enemy sees " + hit.collider.gameObject.name);
					if (hit.collider.gameObject.name == "Player")
						isVisible = true;
				}
			}
			else
				isVisible = false;
		}
		else
			isVisible = false;
	}
	
	public void CheckDistance()
	{
		// Squared lengths avoid a square root; the test is sqrDist < followDistance squared.
		sqrDist = (theEnemy.position - thePlayer.position).sqrMagnitude;
		float dist = followDistance * followDistance;
		
		if (sqrDist < dist)
			isInRange = true;
		else
			isInRange = false;
		
		
	}
	
	public void ReduceDistance()
	{
		// With defaults, one call shrinks the stop radius from 24 to 20.9.
		followDistance -= reduceDistAmt;
	}
	
	public void CheckMaxVisibleRange()
	{
		sqrDist = (theEnemy.position - thePlayer.position).sqrMagnitude;
		float visibleDist = maxVisibleDistance * maxVisibleDistance;
		
		if (sqrDist < visibleDist)
			isInRange = true;
		else
			isInRange = false;
	}
	
	public void OnGUI()
	{
		// The box is 120 by 25 pixels, centered horizontally and 35 pixels above the bottom, and
		// health is truncated to an integer.
		GUI.Box (new Rect((Screen.width * 0.5f)-60, Screen.height - 35, 120, 25), "Health : " + ((int) health).ToString());
	}
	
}
