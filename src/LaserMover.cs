/*
 * Swings the object back and forth around where it started, along axisOfMovement, following a sine
 * of the game time.
 */
using UnityEngine;

public class LaserMover : MonoBehaviour
{
    [Header("Stats")]
    public float moveSpeed;
    public float maxDist;
    [Tooltip("This will scale whatever axis you set so if you only want it to move horizontally for example set X to 1 and eveything else to 0")]
    public Vector3 axisOfMovement;
    Vector3 tempPos;
    Vector3 posOffset;
    void Start()
    {
        posOffset = transform.position;
    }

    void Update()
    {
        tempPos = posOffset;

        // The offset is sin(time * pi * moveSpeed) * maxDist on each axis, so a full swing takes 2
        // / moveSpeed seconds; moveSpeed 0.5 sweeps from -maxDist to +maxDist and back in 4
        // seconds.
        tempPos.x  += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.x;
        tempPos.y  += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.y;
        tempPos.z  += Mathf.Sin(Time.time * Mathf.PI * moveSpeed) * maxDist * axisOfMovement.z;

        transform.position = tempPos;
    }
}
