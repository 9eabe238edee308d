/*
 * Tracks an enemy's hit points and, the first time they reach zero or below, stops its movement,
 * plays its death animation and calls Die on the TurretLook of a Weapon child.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    [Header("Stats")]
    public int maxHP;
    int curHP;
    public bool dead;

    void Start()
    {
        curHP = maxHP;
    }

    public void TakeDamage(int amount) {
        curHP -= amount;
        if (curHP <= 0 && !dead) {
            Die();
        }
    }
    void Die() {
        dead = true;
        // If a step here throws, the rest of this block is skipped but the Weapon lookup below
        // still runs.
        try {
            GetComponent<EnemyController>().enabled = false;
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            GetComponent<Animator>().SetTrigger("Die");
            // The animator is frozen after 2 seconds and the object removed after 10.
            Destroy(gameObject,10f);
            Invoke("DisableAnim", 2f);
        } catch (System.Exception) {}

        try {
            transform.Find("Weapon").GetComponent<TurretLook>().Die();
        } catch (System.Exception) {}
    }

    void DisableAnim() {
        try {
            GetComponent<Animator>().enabled = false;
        } catch (System.Exception) {
        }
    }
}
