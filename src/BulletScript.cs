/*
 * Gives its GameObject an OnTriggerEnter callback whose body is empty, so contacts run no code.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
    }
}
