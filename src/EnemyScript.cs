/*
 * Moves a chaser toward the player only while it is behind or beside the player's view, and holds
 * it still while the player has a clear line of sight, costing health. Update picks a branch from
 * the facing dot product: below offscreenDotRange the chaser moves and health refills; otherwise
 * CheckIfVisible decides. isInRange is written by both CheckDistance and CheckMaxVisibleRange
 * against different radii, so each read depends on the check just before it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class EnemyScript : MonoBehaviour
{
	public Transform thePlayer;
	private Transform theEnemy;
	
	public float speed = 5.0f;
	public float turnSpeed = 2.0f;
	private Vector3 desiredVelocity;
	
	public bool isGrounded;
	public bool isOffScreen;
	public float offscreenDotRange = 0.7f;
	public bool isVisible;
	public float visibleDotRange = 0.8f;
	public bool isInRange;
	/// <summary>
	/// Within 24 units MoveEnemy stops rather than advances; the squared test compares against 576.
	/// </summary>
	public float followDistance = 24f;
	public float maxVisibleDistance = 25f;
	public float reduceDistAmt = 3.1f;
	private float sqrDist;
	
	public float health = 100f;
	public float damage = 20f;
	
	public AudioClip enemySightedSFX;
	/// <summary>
	/// Cleared only when the chaser is in view but not seen, so the clip plays once per sighting.
	/// </summary>
	private bool hasPlayedSeenSound;
	
	private float colDist = 5f;
	
	void Start()
	{
		// Uses a scene object named Player if none is assigned; theEnemy caches this transform for
		// every check.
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
			
			// Dots between 0.7 and 0.8 fail both the off-screen and visible tests and land in the
			// else branch.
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
				// Example: a dot of 0.75 at 30 units leaves isInRange false, so the chaser still
				// advances.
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
		// At 20 per second, full health of 100 lasts five seconds of sight; RestoreHealth refills
		// at the same rate, capped at 100.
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
		// A dot of 0.7 is the cosine of roughly 45 degrees from the player's facing.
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
			// Horizontal velocity is zeroed while y is kept, so motion comes from moving the
			// transform below.
			GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
			
			Vector3 lookAtDirection = (thePlayer.position - theEnemy.position).normalized;
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast (theEnemy.position, theEnemy.forward, out hit, colDist))
			{
				// An obstacle hit within 5 units adds its normal times 20, swamping the unit
				// direction to the player and turning the chaser away.
				if (hit.collider.gameObject.name != "Player" && hit.collider.gameObject.name != "Terrain")
					lookAtDirection += (hit.normal * 20.0f);
			}
			
			Quaternion targetRotation = Quaternion.LookRotation(lookAtDirection);
			// Turns a frame-time fraction toward the target; the move uses the current forward,
			// not lookAtDirection.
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
		
		
		// A blocked line of sight clears isVisible.
		if (dotProduct > visibleDotRange)
		{
			CheckMaxVisibleRange ();
			if (isInRange == true)
			{
				
				isVisible = false;
				RaycastHit hit = new RaycastHit();
				// Cast from 1.75 up and one unit ahead of the chaser; only a first hit named
				// Player counts as seen.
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
		sqrDist = (theEnemy.position - thePlayer.position).sqrMagnitude;
		float dist = followDistance * followDistance;
		
		if (sqrDist < dist)
			isInRange = true;
		else
			isInRange = false;
		
		
	}
	
	public void ReduceDistance()
	{
		// With defaults one call lowers the stop radius from 24 to 20.9.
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
		GUI.Box (new Rect((Screen.width * 0.5f)-60, Screen.height - 35, 120, 25), "Health : " + ((int) health).ToString());
	}
	
}
