/*
 * Runs an enemy that wanders on the NavMesh while idle, chases and shoots once a Player-tagged
 * collider enters its trigger, and goes back to wandering when it leaves. Move is the per-frame
 * state machine switched on the idle flag. The trigger callbacks flip that flag and start or stop
 * TrackPlayerPos, which samples the player's position into oldPlayerPos. Fire aims at that sample,
 * spawns a bullet for show, and uses a raycast to decide whether DoDamage runs and when.
 */
using UnityEngine.AI;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    [Header("Components")]
    public Animator anim;
    public GameObject hitMarker;
    public Transform gunTip;


    [Header("Nav Stuff")]
    public NavMeshAgent nav;

    [Header("AI Movement Info")]
    public float minWanderRange;
    public float maxWanderRange;
    public float wanderCooldown;
    float wanderTimer;
    float dontCheckTimer;

    [Header("Attack Info")]
    public AudioSource gunSound;
    public GameObject bullet;
    public float bulletSpeed;
    public int damage;
    public float attackRange;
    public float attackSpeed;
    public float stopDistance;
    public float chaseSpeed;
    float attackTimer;

    PlayerScript player;

    [Header("Player Tracking")]
    [Tooltip("This is how many times in one second the enemy will store the player's cur Pos, put a high number like 5-10 for more acuracy")]
    public int timesTrackedPerSecond;
    float trackTime;
    Vector3 oldPlayerPos;

    void Start()
    {
        // At 5 samples a second the stored position is refreshed every 0.2 seconds; lower values
        // make shots trail further behind a moving player.
        trackTime = 1f / timesTrackedPerSecond;
    }

    bool idle = true;
    void Update()
    {
        Move();
    }
    void Move() {
        if (idle) {
            wanderTimer -= Time.deltaTime;

            dontCheckTimer -= Time.deltaTime;

            if (wanderTimer < 0) {
                wanderTimer = wanderCooldown;
                SetNewWanderPos();   

                nav.speed = 1f;
                anim.SetTrigger("StartWalking");
                anim.SetBool("Idle", false);
                anim.SetBool("CloseToDest", false);

                // Gives the agent three seconds to get moving before the stop checks below can
                // switch the animator back to idle.
                dontCheckTimer = 3f;  
            }
            if (dontCheckTimer < 0) {
                // Compares the size of the speed, so walking toward negative x or z is not stopped.
                if (Mathf.Abs(nav.velocity.x) < .1f && Mathf.Abs(nav.velocity.z) < .1f) {
                    if (!anim.GetBool("Idle")) {
                        anim.SetBool("Idle", true);
                        anim.SetTrigger("StartIdle");
                    }
                }
                // Within half a unit of the destination, the idle trigger fires once, guarded by
                // CloseToDest.
                if (Vector3.Distance(transform.position, nav.destination) < .5f) {
                    if (!anim.GetBool("CloseToDest")) {
                        anim.SetBool("CloseToDest", true);
                        anim.SetTrigger("StartIdle");
                        return;
                    }
                }
            }
        } else {
            // attackTimer starts at zero, so the first shot comes on the first chasing frame, then
            // one every attackSpeed seconds.
            attackTimer -= Time.deltaTime;
            if (attackTimer < 0) {
                attackTimer = attackSpeed;
                Fire();
            }
            // Beyond stopDistance the agent steers the body itself, so the return skips the manual
            // facing below.
            if (Vector3.Distance(player.transform.position, transform.position) > stopDistance) {
                nav.speed = chaseSpeed;
                anim.SetBool("Close", false);
                nav.SetDestination(player.transform.position);
                return;
            } else {
                nav.speed = 0;
                anim.SetBool("Close", true);
            }     
            Quaternion rotate = Quaternion.LookRotation(player.transform.position - transform.position);
            // Zeroing the quaternion's x and z parts keeps only the turn about the vertical axis,
            // so the enemy faces the player without tilting.
            rotate.x = 0;
            rotate.z = 0;
            transform.rotation = rotate;

        }
    }

    void SetNewWanderPos() {
        bool wanderPosSelected = false;

        NavMeshPath testPath = new NavMeshPath();

        // Tries a limited number of spots, so with no floor or no complete path around it the
        // enemy keeps its old path and tries again after the next wanderCooldown.
        for (int tries = 0; !wanderPosSelected && tries < 30; tries++) {
            RaycastHit circleHit;
            // Casts down from 1 unit above a random point between minWanderRange and
            // maxWanderRange away.
            Vector2 offset = Random.insideUnitCircle.normalized * Random.Range(minWanderRange, maxWanderRange);
            if (Physics.Raycast(new Vector3(offset.x, 1, offset.y) + transform.position, -Vector3.up, out circleHit, 999f)) {
                NavMesh.CalculatePath(transform.position, circleHit.point, ~0, testPath);
                // Accepts only complete paths.
                if (testPath.status == NavMeshPathStatus.PathComplete) {
                    wanderPosSelected = true;
                    nav.SetPath(testPath);
                    return;
                }
            }
        }
    }
    void Fire() {
        float travelTime = 99f;
        anim.SetTrigger("Shoot");


        // Aims at the sampled oldPlayerPos, not the live position.
        Vector3 dir = oldPlayerPos - transform.position;
        Quaternion dirToFirePoint = Quaternion.LookRotation(dir);
        GameObject tempBullet = Instantiate(bullet, gunTip.position, dirToFirePoint);
        tempBullet.GetComponent<Rigidbody>().velocity = tempBullet.transform.forward * bulletSpeed;
        gunSound.Play();
        RaycastHit shotRayHit;
        // The ray is pushed a quarter unit to the right of the aim vector and ignores layers 1 and
        // 3; only the tag of the collider it hits decides damage, not the bullet's own contacts.
        if (Physics.Raycast(gunTip.transform.position, dir + transform.right*.25f, out shotRayHit, 300f, ~((1 << 1) | (1 << 3)))) {
            // Time is hit distance over bullet speed; a hit 30 units away at speed 60 gives 0.5
            // seconds, so the bullet is removed and the damage lands together.
            travelTime = Vector3.Distance(shotRayHit.point, gunTip.position) / tempBullet.GetComponent<Rigidbody>().velocity.magnitude;
            Destroy(tempBullet, travelTime);
            if (shotRayHit.collider.CompareTag("PlayerHip")) {
                Invoke("DoDamage", travelTime);
            }
        } else {
            // If the ray hits nothing within 300 units, the bullet stays alive for 5 seconds.
            Destroy(tempBullet, 5);
        }
    }

    void DoDamage() {
        player.GetComponent<PlayerHealthScript>().TakeDamage(damage);
    }
    void TrackPlayerPos() {
        oldPlayerPos = player.transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) {
            idle = false;
            player = other.GetComponent<PlayerScript>();
            nav.speed = chaseSpeed;
            anim.SetTrigger("StartRunning");
            anim.SetBool("Idle", false);
            anim.SetBool("CloseToDest", false);
            
            InvokeRepeating("TrackPlayerPos", 0f, trackTime);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) {
            // The chase destination and speed stay as they are until the next wander timeout sets
            // new ones.
            idle = true;
            CancelInvoke("TrackPlayerPos");
        }
    }
}
