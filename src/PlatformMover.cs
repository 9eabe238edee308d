/*
 * Moves a platform through a list of transforms in order at a fixed speed, moving on to the next
 * point once it is within distRemainingAmount of the current one. After the last point it releases
 * any riding player and destroys itself, so an empty list destroys it on its first Update. A
 * player whose hip collider touches it is parented to it and carried along.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformMover : MonoBehaviour
{
    [Header("Movement")]
    public float moveSpeed;
    [Tooltip("This is the dist needed to the cur point to move onto the next point")]
    public float distRemainingAmount;

    [HideInInspector]
    public List<Transform> splinePoints = new List<Transform>();
    /// <summary>
    /// Index of the point being approached; it only ever increases.
    /// </summary>
    public int curPoint;

    private float remainingDist;

    private void Update()
    {
        if (curPoint >= splinePoints.Count)
        {
            // A player still riding is set free first, so it is not destroyed with the platform.
            foreach (PlayerScript rider in gameObject.GetComponentsInChildren<PlayerScript>())
            {
                rider.transform.parent = null;
            }
            Destroy(gameObject);
            return;
        }

        remainingDist = Vector3.Distance(transform.position, splinePoints[curPoint].position);
        if (remainingDist > distRemainingAmount)
        {
            // The step is moveSpeed per second, scaled by the frame time.
            transform.position = Vector3.MoveTowards(transform.position, splinePoints[curPoint].position, moveSpeed * Time.deltaTime);
        }
        else
        {
            curPoint++;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("PlayerHip"))
        {
            // The hip collider sits four levels below the object that gets parented, so the whole
            // player moves with the platform.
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
