/*
 * Runs a fixed turret that turns toward the player each frame and fires from its gun tips in turn
 * every attackSpeed seconds. Shots aim at oldPlayerPos, sampled timesTrackedPerSecond times a
 * second, and a raycast decides damage as in EnemyController.Fire. After Die, firing stops and the
 * turret turns slowly toward deadLookLocation.
 */
using UnityEngine;

public class TurretLook : MonoBehaviour
{
    [Header("Objects")]
    public GameObject player;
    public GameObject bullet;
    public Transform[] gunTips;
    Transform curTip;
    public Transform deadLookLocation;
    int curTipNum;
    public AudioSource gunSound;
    public AudioSource deathSound;
    
    Vector3 adjustedPos;
    Vector3 oldPlayerPos;
    Vector3 lookTarget;

    bool dead;

    [Header("Attack Stats")]
    public float turnSpeed;
    public float bulletSpeed;
    public int damage;
    public int timesTrackedPerSecond;
    public float attackSpeed;
    float attackTimer;
    float trackTime;
    void Start()
    {
        InvokeRepeating("TrackPlayerPos", 0f, 1f/timesTrackedPerSecond);

        // The int form of Random.Range gives a whole number from 0 to 9, delaying the first shot
        // by that many seconds so turrets do not all fire together.
        attackTimer += Random.Range(0, 10);

        curTip = gunTips[0];
    }
    void Update()
    {
        if (!dead) {
            lookTarget = player.transform.position;
            // Aims at a point 0.75 units above the player's position.
            lookTarget.y += 0.75f;

            attackTimer -= Time.deltaTime;

            if (attackTimer < 0) {
                attackTimer = attackSpeed;
                Fire();
                // curTip changes only after each shot: with two tips the shots go 0, 0, 1, 0, 1,
                // so the first tip fires twice at the start.
                curTip = gunTips[curTipNum];
                curTipNum++;
                if (curTipNum >= gunTips.Length) {
                    curTipNum = 0;
                }
            }
        } else {
            lookTarget = deadLookLocation.position;
        }
        Quaternion rotate = Quaternion.LookRotation(lookTarget - transform.position);
        // Each frame closes a turnSpeed fraction of the angle that remains.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotate, turnSpeed);
    }
    void TrackPlayerPos() {
        oldPlayerPos = player.transform.position;
    }
    void Fire() {
        float travelTime = 99f;

        Vector3 dir = oldPlayerPos - transform.position;
        Quaternion dirToFirePoint = Quaternion.LookRotation(dir);
        GameObject tempBullet = Instantiate(bullet, curTip.position, dirToFirePoint);
        tempBullet.GetComponent<Rigidbody>().velocity = tempBullet.transform.forward * bulletSpeed;
        gunSound.Play();
        RaycastHit shotRayHit;
        if (Physics.Raycast(curTip.transform.position, dir + transform.right * .25f, out shotRayHit, 300f, ~((1 << 1) | (1 << 3)))) {
            travelTime = Vector3.Distance(shotRayHit.point, curTip.position) / tempBullet.GetComponent<Rigidbody>().velocity.magnitude;
            Destroy(tempBullet, travelTime);
            if (shotRayHit.collider.CompareTag("PlayerHip")) {
                Invoke("DoDamage", travelTime);
            }
        } else {
            Destroy(tempBullet, 5);
        }
    }
    void DoDamage() {
        player.GetComponent<PlayerHealthScript>().TakeDamage(damage);
    }
    public void Die() {
        deathSound.Play();
        // A third of the turn speed makes the dying turret sag slowly; TrackPlayerPos and any
        // DoDamage already scheduled keep running.
        turnSpeed /= 3;
        dead = true;
    }
}
