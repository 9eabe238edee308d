/*
 * Tracks the player's hit points, drives a damage vignette from missing health, and runs a death
 * and respawn cycle. TakeDamage lowers health and restarts a regen cooldown; once that cooldown
 * runs out, health snaps back to full. Die turns off player control and camera input and schedules
 * Spawn four seconds later. Spawn moves the player to curSpawnPoint, restores control and undoes a
 * gravity flip.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class PlayerHealthScript : MonoBehaviour
{
    [Header("Post Procces")]
    public Volume healthVol;
    public float smoothChangeRate;
    private Vignette damageVin;
    [Header("Stats")]
    public int maxHP;
    public int curHP;
    public float regenCooldown;
    private float regenTimer;
    [Header("Objects")]
    public AudioSource damageSound;
    public Animator anim;

    //this is set in the spawner scipt idc if this is bad coding
    [HideInInspector]
    public GameObject curSpawnPoint;

    private PlayerScript player;

    void Start()
    {
        healthVol.profile.TryGet(out damageVin);
        curHP = maxHP;
        player = GetComponent<PlayerScript>();
    }

    void Update()
    {
        // Vignette smoothness eases toward the missing fraction of health: at 25 of 100 HP the
        // target is 0.75, and each frame closes smoothChangeRate of the gap.
        UpdateVin(Mathf.Lerp(damageVin.smoothness.value,(1 - (float)curHP / maxHP), smoothChangeRate));
        // The timer starts at zero, so health is held at full until the first hit sets it.
        regenTimer -= Time.deltaTime;
        if (regenTimer < 0)
        {
            curHP = maxHP;
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            curHP = maxHP;
        }
    }

    public void TakeDamage(int amount)
    {
        damageSound.Play();
        curHP -= amount;
        regenTimer = regenCooldown;
        // The Dead animator flag stops a second Die from running while the player is already dead.
        if (curHP <= 0 && !anim.GetBool("Dead"))
        {
            Die();
        }
    }

    void UpdateVin( float amount)
    {
        damageVin.smoothness.value = amount;
    }

    void Die()
    {
        anim.SetTrigger("Die");
        anim.SetBool("Dead", true);
        GetComponent<PlayerScript>().enabled = false;
        player.myCamScript.dead = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Invoke calls Spawn by its method name.
        Invoke("Spawn", 4);
    }

    void Spawn()
    {
        transform.position = curSpawnPoint.transform.position;
        curHP = maxHP;
        anim.SetBool("Dead", false);
        anim.SetTrigger("Respawn");
        player.enabled = true;
        player.myCamScript.dead = false;
        player.gravScaleY = 0;
        // Calling ChangeGravity again returns a flipped player to normal gravity.
        if (player.flipped)
        {
            player.ChangeGravity();
        }
    }
}
