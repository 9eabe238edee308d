/*
 * Swings an object back and forth along a chosen axis around the position it had at Start,
 * following a sine of time. A player whose hip collider touches it is parented to it so they move
 * with it, and is released on leaving.
 */
using UnityEngine;

public class PlatformRack : MonoBehaviour
{
    [Header("Stats")]
    public float moveSpeed;
    public float maxDist;
    /// <summary>
    /// Each component is multiplied by maxDist, so (1, 0.5, 0) with maxDist 4 moves ±4 on x and ±2
    /// on y together.
    /// </summary>
    [Tooltip("This will scale whatever axis you set so if you only want it to move horizontally for example set X to 1 and eveything else to 0")]
    public Vector3 axisOfMovement;

    private Vector3 tempPos;
    private Vector3 posOffset;

    void Start()
    {
        // Centre of the motion; the sine offset is added to this each frame, not to the last
        // position, so no drift builds up.
        posOffset = transform.position;
    }

    void Update()
    {
        tempPos = posOffset;
        // Sine of time times pi times moveSpeed gives one full cycle every 2 / moveSpeed
        // seconds; with moveSpeed 0.5, that is a 4 second swing of plus or minus maxDist.
        tempPos.x += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.x;
        tempPos.y += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.y;
        tempPos.z += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.z;
        transform.position = tempPos;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("PlayerHip"))
        {
            collision.collider.transform.parent.parent.parent.parent = transform;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("PlayerHip"))
        {
            collision.collider.transform.parent.parent.parent.parent = null;
        }
    }
}
