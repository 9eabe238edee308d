/*
 * Turns mouse motion into a yaw on the parent player object and a clamped pitch on the camera,
 * then pins the camera to the head each LateUpdate. The player script writes the roll values zRot
 * and playerObjZRot and the gravScale sign when gravity flips. While dead is set, mouse input is
 * ignored but the last angles are still applied. When the player is not swinging, looking upward
 * raises the sword IK targets. Sensitivity is saved in PlayerPrefs as an absolute value and shown
 * on the slider as a fraction of maxSens.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    //camera movement variables
    [Header("Stats")]
    public float maxSens;
    public float sensx;
    public float sensy;
    public float maxy;
    public float miny;

    [Header("Cam Movement")]
    public Transform head;
    [HideInInspector]
    public float zRot;
    [HideInInspector]
    public int playerObjZRot;

    [Header("IK Stuff")]
    public GameObject swordGuide;
    public GameObject swordStartPos;
    public float swordHeightAddition;
    private float initialSwordDist;

    [Header("UI")]
    public Slider camSensSlider;

    private float rotx;
    [HideInInspector]
    public float roty;
    [HideInInspector]
    public int gravScale = 1;
    [HideInInspector]
    public bool dead; //death script uses this

    private PlayerScript player;


    void Start()
    {
        gravScale = 1;
        // Both sword targets are later placed relative to the guide's starting local height.
        initialSwordDist = swordGuide.transform.localPosition.y;
        player = transform.parent.GetComponent<PlayerScript>();
        // The slider holds sensitivity divided by maxSens. With no saved key, the default 4 /
        // maxSens comes back and is used as is; otherwise the saved value is scaled, so with
        // maxSens 10 a saved 6 shows as 0.6.
        camSensSlider.value = PlayerPrefs.GetFloat("MouseSens", 4 / maxSens) == 4 / maxSens ? 4 / maxSens : PlayerPrefs.GetFloat("MouseSens") / maxSens;
        sensx = PlayerPrefs.GetFloat("MouseSens", 4);
        sensy = PlayerPrefs.GetFloat("MouseSens", 4);
    }

    public void LateUpdate()
    {
        if (!dead)
        {
            // gravScale is -1 while gravity is flipped, which reverses horizontal turning to match
            // the upside-down body.
            rotx += Input.GetAxis("Mouse X") * sensx * gravScale;

            roty += Input.GetAxis("Mouse Y") * sensy;
            roty = Mathf.Clamp(roty, miny, maxy);
        }

        // Pitch is applied as -roty, so a positive roty looks up.
        transform.localRotation = Quaternion.Euler(-roty, 0, zRot);
        transform.parent.rotation = Quaternion.Euler(0, rotx, playerObjZRot);
        transform.position = head.position;

        // Skipped during a swing so the swing coroutine alone drives the sword.
        if (!player.swinging)
        {
            // Only upward pitch shifts the targets: at roty equal to maxy they sit
            // swordHeightAddition above initialSwordDist, and at maxy / 2 they sit half that above
            // it.
            if (-roty <= 0)
            {
                swordStartPos.transform.localPosition = new Vector3(swordStartPos.transform.localPosition.x, (initialSwordDist + swordHeightAddition * (roty / maxy)), swordStartPos.transform.localPosition.z);
                swordGuide.transform.localPosition = new Vector3(swordGuide.transform.localPosition.x, (initialSwordDist + swordHeightAddition * (roty / maxy)), swordGuide.transform.localPosition.z);
            }
            else
            {
                swordStartPos.transform.localPosition = new Vector3(swordStartPos.transform.localPosition.x, initialSwordDist, swordStartPos.transform.localPosition.z);
                swordGuide.transform.localPosition = new Vector3(swordGuide.transform.localPosition.x, initialSwordDist, swordGuide.transform.localPosition.z);
            }
        }
    }

    public void ChangeSens()
    {
        // Saved as slider value times maxSens, the same form Start reads back.
        sensx = camSensSlider.value * maxSens;
        sensy = camSensSlider.value * maxSens;
        PlayerPrefs.SetFloat("MouseSens", camSensSlider.value * maxSens);
    }
}
