/*
 * Counts the turrets whose EnemyHealth reports dead and, once all four are counted, lowers roof
 * each frame; every entry needs an EnemyHealth.
 */
using UnityEngine;

public class LVL6Manager : MonoBehaviour
{
    public GameObject[] turrets = new GameObject[4];
    public GameObject roof;

    public float height;
    public float speed;

    public bool ready;
    void Start()
    {

    }

    void Update()
    {
        int deadTurrets = 0;
        foreach (GameObject turret in turrets) {
            if (turret.GetComponent<EnemyHealth>().dead) {
                deadTurrets++;
            }
            // Checked inside the loop, ready turns on when the fourth dead turret is counted, and
            // nothing in this class turns it off again.
            if (deadTurrets == 4) {
                ready = true;
            }
        }

        if (ready) {
            // Translating by -speed moves the roof down until it reaches height.
            if (roof.transform.position.y > height) {
                roof.transform.Translate(0, -speed * Time.deltaTime, 0);
            }
        }
    }
}
