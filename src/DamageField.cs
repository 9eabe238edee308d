/*
 * Hurts the player when its hip collider enters this trigger, either once per entry or again and
 * again while it stays inside.
 */
using UnityEngine;

public class DamageField : MonoBehaviour
{
    [Header("Stats")]
    public int damage;
    public bool continualDamage;
    public float damageInterval;

    PlayerHealthScript playerHealth;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerHip")) {
            // The hip collider sits three levels below the object that holds PlayerHealthScript.
            playerHealth = other.transform.parent.parent.parent.GetComponent<PlayerHealthScript>();
            if (continualDamage) {
                // With zero delay the first hit lands at once, then one lands every damageInterval
                // seconds until exit cancels it.
                InvokeRepeating("RepeatDamage", 0f, damageInterval);
            } else {
                playerHealth.TakeDamage(damage);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerHip")) {
            CancelInvoke("RepeatDamage");
        }
    }

    private void RepeatDamage() {
        playerHealth.TakeDamage(damage);
    }
}
