/*
 * Pushes non-kinematic rigidbodies that this character controller runs into, horizontally, at
 * pushPower times the move direction.
 */
using UnityEngine;

public class moveable : MonoBehaviour {
      public float pushPower = 2.0f;
      public object objectName;

      void OnControllerColliderHit (ControllerColliderHit hit) {
          Rigidbody body = hit.collider.attachedRigidbody;
              if (body == null || body.isKinematic)
                  return;

              // Ignores hits from moving down faster than 0.3 in y, such as landing on a body.
              if (hit.moveDirection.y < -0.3F)
                  return;

              body.velocity = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z) * pushPower;
      }
}
