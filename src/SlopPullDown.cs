/*
 * Zeroes the player's vertical velocity when its hip collider stops touching this object, keeping
 * horizontal speed.
 */
using UnityEngine;

public class SlopPullDown : MonoBehaviour
{
    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("PlayerHip"))
        {
            // The Rigidbody sits three levels above the hip collider.
            Rigidbody rig = collision.collider.transform.parent.parent.parent.GetComponent<Rigidbody>();
            rig.velocity = new Vector3(rig.velocity.x, 0, rig.velocity.z);
        }
    }
}
