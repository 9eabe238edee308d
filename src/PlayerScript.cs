/*
 * Drives the player: velocity from input, ground and wall detection by raycasts, jumping, sliding,
 * sprinting, gravity flipping, sword attacks, and the pause, volume and menu controls. Update runs
 * Move first, then eases camera roll, FOV and wall grip toward their targets and writes the
 * combined gravity force into the ConstantForce. Gravity flipping rolls the body 180 degrees
 * through CameraController and pushes along local y, so the two classes share roll, pitch and sign
 * state. Attack starts the swing coroutine and scans rays across the screen, and the swing flag
 * also tells CameraController to leave the sword alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class PlayerScript : MonoBehaviour
{
    [Header("Components")]
    public Rigidbody rig;
    public ConstantForce constForce;
    public Animator anim;

    [Header("Speeds")]
    public LayerMask jumpIgnoredLayer;
    public float walkSpeed;
    public float sprintSpeed;
    private float moveSpeed;
    public float slideSpeedBoost;
    public float maxSpeed;
    public float jumpForce;
    private bool grounded;
    private bool sliding;
    private bool delayedSlide;

    [Header("Camera Stats")]
    public Camera myCam;
    [HideInInspector]
    public CameraController myCamScript;
    public float normalFOV;
    public float sprintFOV;
    public float transistionSpeed;
    private float desiredFOV;

    [Header("Wall Running")]
    public LayerMask wallLayer;
    public Transform[] wallDetectors;
    public float wallGripFade;
    public float camTransistion;
    private float distToWall;
    private bool onWall;
    private float wallGrip;
    private float desiredCamRot;

    [Header("Grav Stuff")]
    public float flipCooldown;
    private float flipTimer;
    [HideInInspector]
    public float gravScaleY;
    private float curGrav;
    [HideInInspector]
    public bool flipped;

    [Header("UI Stuff")]
    public GameObject gravDispContainer;
    public GameObject pauseMenu;
    public Slider gravCD;
    public Slider volSlider;
    public TextMeshProUGUI interactText;

    [Header("Tutorial Info")]
    public TextMeshProUGUI tutorialText;
    public TextMeshProUGUI continueText;
    public GameObject tutorialContainer;

    [Header("Sword Stuff")] 
    public Transform swordTarget;
    public Transform endSwing;
    public Transform startSwing;
    public float swingSpeed;
    [HideInInspector]
    public bool swinging;
    private bool attacking;
    public AudioSource swordSound;
    public AudioSource swordHitSound;
    private Vector3 swordHitDir;

    [Header("Sword Stats")]
    public int swordDamage;
    public float attackRange;
    public float swordForceBoost;

    void Start()
    {
        Time.timeScale = 1;
        moveSpeed = walkSpeed;
        // The first detector's distance from the pivot becomes the reach of every wall ray.
        distToWall = Vector3.Distance(transform.position, wallDetectors[0].position);
        myCamScript = myCam.GetComponent<CameraController>();
        flipTimer = 0;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        // 0.50001 is a sentinel default. With no saved key the slider shows 5 and the volume is
        // 0.5; otherwise the slider shows the saved volume times ten, the inverse of ChangeVolume.
        volSlider.value = PlayerPrefs.GetFloat("GameVolume", 0.50001f) == 0.50001f ? 5f : PlayerPrefs.GetFloat("GameVolume")*10;
        AudioListener.volume = PlayerPrefs.GetFloat("GameVolume", 0.50001f) == 0.50001f ? 0.5f : PlayerPrefs.GetFloat("GameVolume");
    }

    //all the player movement mechanics can be found here
    void Update()
    {
        Move();
        // Each Lerp closes a fixed fraction of the gap per frame, so these ease rates depend on
        // frame rate.
        myCamScript.zRot = Mathf.Lerp(myCamScript.zRot, desiredCamRot, camTransistion);
        myCam.fieldOfView = Mathf.Lerp(myCam.fieldOfView, desiredFOV, transistionSpeed);
        wallGrip = Mathf.Lerp(wallGrip, 0, wallGripFade);
        // Relative force acts in local space. With gravity -9.81, a flipped player has curGrav
        // -19.62 along local y, which points up while the body is rolled 180 degrees, so the net
        // world force is +9.81: gravity mirrored.
        constForce.relativeForce = new Vector3(0, curGrav + gravScaleY, 0) + swordHitDir;
        // Wall checks run only in the air and not mid-slide; on the ground, Move clears the wall
        // state instead.
        if (!grounded && !sliding)
        {
            DetectWalls();
        }
        
        flipTimer -= Time.deltaTime;
        // Shows cooldown progress: with flipCooldown 2 and 0.5 s left, the value is 0.75.
        gravCD.value = 1 - flipTimer / flipCooldown;
        if (Input.GetKeyDown(KeyCode.E) && flipTimer < 0)
        {
            ChangeGravity();
            flipTimer = flipCooldown;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Attack();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Showing the menu frees and shows the cursor; hiding it locks the cursor again.
            pauseMenu.SetActive(!pauseMenu.activeSelf);
            Cursor.visible = pauseMenu.activeSelf;
            Cursor.lockState = pauseMenu.activeSelf ? CursorLockMode.None : CursorLockMode.Locked;
        }
    }

    //method covers all the player movement, more details are commented in the script
    private void Move()
    {
        float xMov = Input.GetAxis("Horizontal");
        float zMov = Input.GetAxis("Vertical");

        //movement based off the input
        Vector3 moveDir = (transform.forward * zMov + transform.right * xMov) * moveSpeed;
        // Vertical speed is kept from physics so that gravity and jumps are not overwritten by
        // walking input.
        moveDir.y = rig.velocity.y;
        rig.velocity = moveDir;

        // Casts one unit along local down, so it follows a flipped body; layers in
        // jumpIgnoredLayer are excluded.
        RaycastHit[] hits = Physics.RaycastAll(transform.position, -transform.up, 1f, ~jumpIgnoredLayer);

        //how ground is detected, instead of checking for collisions with a 
        //ground tag it checks for any collisions below the player
        if (hits.Length == 0)
        {
            grounded = false;
        }
        else
        {
            foreach (RaycastHit hit in hits)
            {
                // Hits on the player's own object are ignored; if those are the only hits,
                // grounded keeps its previous value.
                if (hit.transform.gameObject != gameObject)
                {
                    grounded = true;
                    anim.SetBool("Falling", false);
                    onWall = false;
                    desiredCamRot = 0;
                    constForce.force = Vector3.zero;
                    // A slide pressed in the air was queued and starts here on landing.
                    if (delayedSlide)
                    {
                        anim.SetTrigger("StartSlide");
                        StartCoroutine(SlideSpeedBoost());
                        delayedSlide = false;
                    }

                }
            }

        }


        if (Input.GetKeyDown(KeyCode.T))
        {
            anim.SetTrigger("StartDance");
        }

        //all jump logic is in here, checks if it can jump and if it can, determines how
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (onWall)
            {
                // Vertical speed is zeroed first so the wall jump is not fighting an ongoing fall.
                rig.velocity = new Vector3(rig.velocity.x, 0, rig.velocity.z);
                // Pushes along body up plus camera facing, so the wall jump goes where the player
                // is looking.
                rig.AddForce((transform.up + myCam.transform.forward) * jumpForce, ForceMode.Force);
                anim.SetTrigger("JumpTrigger");
                anim.SetBool("Falling", true);
            }
            else if (grounded || sliding)
            {
                // A slide jump ends the slide at once rather than waiting for the coroutine.
                sliding = false;
                rig.AddForce(transform.up * jumpForce);
                anim.SetTrigger("JumpTrigger");
                anim.SetBool("Falling", true);
                // Falling is set again after 0.1 s because the ground ray can still reach the
                // floor in the first frames after takeoff and clear it.
                StartCoroutine(SetFalling());
            }
        }

        //sprinting and sliding animations and speeds
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            if (grounded)
            {
                anim.SetTrigger("StartSlide");
                StartCoroutine(SlideSpeedBoost());
            }
            else
            {
                delayedSlide = true;
            }

        }
        // Sprint is applied only on the press frame. On later frames the else branch resets to
        // walking speed once Walking, as left by the previous frame, is false, so a sprint lasts
        // until the player stops moving.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            if (onWall || grounded)
            {
                desiredFOV = sprintFOV;
                moveSpeed = sprintSpeed;
                anim.SetBool("Sprinting", true);
            }
            if (!onWall && grounded)
            {
                anim.SetTrigger("StartSprint");
            }
        }
        else if (!anim.GetBool("Walking"))
        {
            desiredFOV = normalFOV;
            moveSpeed = walkSpeed;
            anim.SetBool("Sprinting", false);
        }

        //normal walking animation
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            if (!anim.GetBool("Walking"))
            {
                anim.SetBool("Walking", true);
                anim.SetTrigger("StartWalking");
            }
        }
        else
        {
            anim.SetBool("Walking", false);
        }

    }

    private IEnumerator SetFalling()
    {
        yield return new WaitForSeconds(.1f);
        anim.SetBool("Falling", true);
    }
    private IEnumerator SlideSpeedBoost()
    {
        // With walkSpeed 6, slideSpeedBoost 1.5 and maxSpeed 8, the product 9 is clamped to 8. The
        // boosted speed stays until Move next resets moveSpeed.
        moveSpeed *= slideSpeedBoost;
        moveSpeed = Mathf.Clamp(moveSpeed, 0, maxSpeed);
        sliding = true;
        yield return new WaitForSeconds(1);
        sliding = false;
    }

    //wall detection takes 3 rays, two to the sides and one in the middle that starts above the player, the 3rd is important as to not
    //shoot down and detect the ground as a wall
    private void DetectWalls()
    {
        // State is cleared before the rays, so it stays set only while some ray hits this frame.
        onWall = false;
        desiredCamRot = 0;
        constForce.force = Vector3.zero;
        RaycastHit hit;
        for (int i = 0; i < wallDetectors.Length; i++) {
            Vector3 rayDir = wallDetectors[i].position - transform.position;
            // Rays start one unit above the pivot and tilt half a unit down toward each detector.
            rayDir.y -= .5f;
            if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), rayDir, out hit, distToWall, wallLayer)) {
                onWall = true;
                // A world-space vertical push from wallGrip, which OnTriggerEnter sets to ±9 and
                // Update decays toward zero.
                constForce.force = new Vector3(0, wallGrip, 0);
                // Detectors in the first half roll the camera +15 degrees and the rest -15. With
                // three detectors, 3 / 2 is 1, so only index 0 gives +15, and a later hit
                // overrides an earlier one.
                if(i < wallDetectors.Length / 2)
                {
                    desiredCamRot = 15f;
                }
                else
                {
                    desiredCamRot = -15f;
                }
            }
        }
    }

    public void ChangeGravity()
    {
        if (!flipped)
        {
            // Twice world gravity along local y; with the body rolled, this cancels normal gravity
            // and pulls the other way, as traced in Update.
            curGrav = Physics.gravity.y * 2;
            // Shifts the body one unit, up when flipping and down when flipping back.
            transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            myCamScript.playerObjZRot = 180;
            myCamScript.zRot += 180;
            gravDispContainer.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        }
        else
        {
            curGrav = 0;
            transform.position = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
            myCamScript.playerObjZRot = 0;
            myCamScript.zRot -= 180;
            gravDispContainer.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 180);
        }
        flipped = !flipped;
        // Pitch and the horizontal mouse sign are inverted to match the rolled body.
        myCamScript.roty *= -1;
        myCamScript.gravScale *= -1;
        // Only half of the current vertical speed carries through the flip.
        rig.velocity = new Vector3(rig.velocity.x, rig.velocity.y / 2, rig.velocity.z);
    }

    /*
     * sword is an imaginary line, it does a bunch of raycasts from side to side which it uses to determine where to hit
     * with raycasts I tried to replicate the behaviour in many popular games where they may be rudimentary collision checks instead of projectiles and
     * i settled on this
     */
    void Attack()
    {
        // Eleven rays, for i from 0 to 10, at mid screen height. Screen.width / swordInterp is
        // integer division, so on a 1920-pixel-wide screen the rays fall every 192 pixels from 0
        // to 1920.
        int swordInterp = 10;
        // StartCoroutine runs SwingSword up to its first yield before returning, so attacking is
        // already true for this scan unless a swing is in progress.
        StartCoroutine(SwingSword());
        for (int i = 0; i <= swordInterp; i++)
        {
            RaycastHit hit;
            if (Physics.Raycast(myCam.ScreenPointToRay(new Vector3(Screen.width / swordInterp * i, Screen.height / 2)), out hit, attackRange))
            {
                // attacking is set by the swing and cleared on the first hit or after the scan, so
                // one swing damages at most one enemy.
                if (hit.transform.CompareTag("Enemy") && attacking)
                {
                    attacking = false;
                    swordHitSound.Play();
                    // The Enemy tag is on a child object; EnemyHealth is looked up on its parent.
                    hit.transform.parent.GetComponent<EnemyHealth>().TakeDamage(swordDamage);
                    // Pushes i past the bound, ending the scan after the first enemy hit.
                    i += swordInterp;
                }
            }
        }
        // A swing that missed is spent as well, so later clicks during it deal no damage.
        attacking = false;
    }

    IEnumerator SwingSword()
    {
        // Clicks during a swing start no new motion. swinging also tells CameraController to stop
        // moving the sword targets.
        if (!swinging)
        {
            attacking = true;
            swinging = true;
            swordSound.Play();
            // Each step covers swingSpeed of the remaining gap, so the target only approaches the
            // end pose and the 0.01 distance threshold ends the loop.
            while (Vector3.Distance(swordTarget.position, endSwing.position) >= .01f)
            {
                swordTarget.localPosition = Vector3.Lerp(swordTarget.localPosition, endSwing.localPosition, swingSpeed);
                swordTarget.localEulerAngles = Vector3.Lerp(swordTarget.localEulerAngles, endSwing.localEulerAngles,swingSpeed);
                //that value is in position and the other one is in angles
                yield return new WaitForSeconds(.001f);
            }
            yield return new WaitForSeconds(.1f);
            while (Vector3.Distance(swordTarget.position, startSwing.position) >= .01f)
            {
                swordTarget.localPosition = Vector3.Lerp(swordTarget.localPosition, startSwing.localPosition, swingSpeed);
                swordTarget.localEulerAngles = Vector3.Lerp(swordTarget.localEulerAngles, startSwing.localEulerAngles, swingSpeed);
                yield return new WaitForSeconds(.001f);
            }
            // Snaps exactly to the start pose, removing what the threshold left over.
            swordTarget.localPosition = startSwing.localPosition;
            swordTarget.localEulerAngles = startSwing.localEulerAngles;
            swinging = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Layer mask test: an object on layer 8 has bit 256, which must be set in wallLayer. This
        // applies only while airborne.
        if ((wallLayer.value & (1 << other.gameObject.layer)) == (1 << other.gameObject.layer) && !grounded)
        {
            // The sign follows gravity, so the grip pushes against the current direction of fall.
            wallGrip = flipped ? -9 : 9;
            rig.velocity = new Vector3(rig.velocity.x, 0, rig.velocity.z);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving the Front trigger calls Exit, and leaving the Back trigger calls Enter, on the
        // GravScaleingWall of the trigger's parent.
        if (other.CompareTag("Front"))
        {
            other.transform.parent.GetComponent<GravScaleingWall>().Exit(this);
        }
        else if (other.CompareTag("Back"))
        {
            other.transform.parent.GetComponent<GravScaleingWall>().Enter(this);
        }
    }

    public void GoToMainMenu()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void ChangeVolume()
    {
        // Saved as slider value / 10, the form Start multiplies back by ten.
        AudioListener.volume = volSlider.value / 10;
        PlayerPrefs.SetFloat("GameVolume", volSlider.value / 10);
    }
}
