/*
 * Rocks the object's local rotation back and forth with a sine of the game time, up to maxDist
 * degrees on each axis, weighted by axisOfMovement.
 */
using UnityEngine;

public class LaserSpinner : MonoBehaviour
{
    [Header("Stats")]
    public float turnSpeed;
    public float maxDist;
    [Tooltip("This will scale whatever axis you set so if you only want it to move horizontally for example set X to 1 and eveything else to 0")]

    public Vector3 axisOfMovement;
    void Update()
    {
        // The angles are set outright each frame, so any other local rotation on this transform is
        // overwritten; turnSpeed 1 gives a two-second cycle.
        transform.localEulerAngles = new Vector3(Mathf.Sin(Time.time * Mathf.PI * turnSpeed) * maxDist * axisOfMovement.x,
                                                            Mathf.Sin(Time.time * Mathf.PI * turnSpeed) * maxDist * axisOfMovement.y,
                                                            Mathf.Sin(Time.time * Mathf.PI * turnSpeed) * maxDist * axisOfMovement.z);
    }
}
