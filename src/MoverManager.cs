/*
 * Spawns a mover every spawnCooldown seconds at the spline's first point and gives it the spline
 * points to follow from index 1; spawnTimer starts at zero, so the first mover appears on the
 * first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoverManager : MonoBehaviour
{
    [Header("Objects")]
    public GameObject mover;
    public GameObject spline;
    List<Transform> splinePoints = new List<Transform>();

    [Header("Spawn Info")]
    public float spawnCooldown;
    float spawnTimer;

    void Start()
    {
        // GetComponentsInChildren includes the spline's own transform, which is why spawning
        // starts at index 1.
        foreach (Transform point in spline.GetComponentsInChildren<Transform>()) {
            splinePoints.Add(point);
            
        }
    }

    void Update()
    {
        spawnTimer -= Time.deltaTime;
        if (spawnTimer < 0) {
            spawnTimer = spawnCooldown;
            GameObject tempMover = Instantiate(mover);
            tempMover.transform.position = splinePoints[1].position;
            PlatformMover tempMoverScript = tempMover.GetComponent<PlatformMover>();
            // Every mover gets this same list instance, not a copy.
            tempMoverScript.splinePoints = splinePoints;
            tempMoverScript.curPoint = 1;
        }
    }
}
