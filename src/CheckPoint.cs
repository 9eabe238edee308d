/*
 * When a Player-tagged collider enters, this object becomes that player's respawn point through
 * PlayerHealthScript.curSpawnPoint, replacing any earlier one.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerHealthScript>().curSpawnPoint = gameObject;
        }
    }
}
