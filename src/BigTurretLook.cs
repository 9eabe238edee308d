/*
 * Each frame eases this object's rotation toward facing target, closing a deltaTime-times-damping
 * fraction of the angle that is left.
 */
using UnityEngine;

public class BigTurretLook : MonoBehaviour {

    public Transform target;
    public float damping = 1;
    void Start() {

    }

    void Update() {
        Quaternion rotate = Quaternion.LookRotation(target.position - transform.position);


        transform.rotation = Quaternion.Slerp(transform.rotation, rotate, Time.deltaTime * damping);
    }

}
