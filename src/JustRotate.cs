using UnityEngine;

public class JustRotate : MonoBehaviour
{
    public bool canRotate = true;
    public float speed = 10f;

    // Update is called once per frame
    void Update()
    {
        if(canRotate)
        {
            // Spins about local z at speed degrees per second, whatever the frame rate.
            transform.Rotate(speed * Vector3.forward * Time.deltaTime); //rotation based on speed to make it spin
        }
    }
}
