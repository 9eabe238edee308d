/*
 * Drives the opening cutscene as a stage counter that the switch in Update reads every frame.
 * Stage 0 shows an email, stage 1 shows the drone briefing with kyleDisplay, and stage 2 hands
 * control back by showing the HUD. While ready is true, each F press advances stage by one. Start
 * clears the interaction prompt and hides the HUD. Stage 2 clears ready, so stages 3 and 5 are
 * reached only by a write to the public stage field.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CutSceneScript : MonoBehaviour
{
    public int whichCutScene;
    public Camera cam;
    public GameObject player;
    public TMP_Text interactPrompt;
    public GameObject HUD;

    //c1
    public GameObject kyleDisplay;
    public Canvas emailCanvas;
    public TMP_Text emailText;
    public TMP_Text suitText;

    bool ready;
    public int stage;
    public bool playingTutorial;
    void Start()
    {
        interactPrompt.text = "";

        emailCanvas.enabled = true;
        kyleDisplay.SetActive(false);

        HUD = GameObject.Find("HUD");
        HUD.SetActive(false);
        player = GameObject.Find("Player");
    }
    private void Awake() {
        
    }
    void Update()
    {
        // Re-finds both objects whenever either reference is gone; GameObject.Find returns only
        // active objects.
        if (!player || !HUD) {
            player = GameObject.Find("Player");
            HUD = GameObject.Find("HUD");
        }

        // The F check runs before the switch, so a press takes effect in the same frame.
        if (ready) {
            if (Input.GetKeyDown(KeyCode.F)) {
                stage++;
            }
        }
        switch (stage) {
            case 0:
                // Zeroing velocity on every frame of this stage holds the player in place while
                // the email is up; the PlayerPrefs name reads as an empty string if none was
                // saved.
                player.GetComponent<Rigidbody>().velocity = Vector3.zero;

                emailCanvas.enabled = true;
                kyleDisplay.SetActive(false);
                emailText.text =
                    "Dear " + PlayerPrefs.GetString("playerName") + ". \n \n" +

                    "        " + "Thank you for accepting your next mission with Pegasus Solutions."+
                    " We are proud to have you as part of this new branch of operations. Your assignment will begin immediately:"+
                    " You know those humanoid drones you've been working on?"+
                    " We picked up some sort of radio signal from an abandoned Pegasus lab site. We need you to use the new drones to get in there, explore the area,"+
                    " and figure out what's causing those signals. We've airdropped one into the uppermost level of the lab. The uplink should start now.\n \n" +
                    " -Dr. {REDACTED}";

                // Stage 1 leaves ready alone, so this same flag lets the next F press move from
                // the briefing to stage 2.
                ready = true;
                break;
            case 1:
                emailText.text = "";
                suitText.text = "After performing a boot-up sequence, you will gain access to the controls of your drone. The first upper level of the laboratory should be safe enough for you to practice controlling the suit with minimal consequences."+
                    " This suit is a safe, remote-controlled multipurpose tool, and allows you to perform feats generally thought improbable." +
                    " Additionally, your drone is equipped with a new form of top-secret technology: the ability to invert its own gravity. This will prove useful in many different applications."+
                    " Side effects of prolonged use may include (but are not limited to) exhaustion, nausea, headaches, and inflated ego."+
                    " Please exercise caution while performing some of the more riskier stunts - these things aren't cheap.";
                kyleDisplay.SetActive(true);
                break;
            case 2:
                HUD.SetActive(true);
                emailCanvas.enabled = false;
                // With ready off, F no longer moves the stage past 2.
                ready = false;
                break;
            case 3:
                // Moves the player to a fixed spot and steps straight on to stage 4, which does
                // nothing, so the teleport runs only once.
                player.transform.position = new Vector3(21.5f, 6f, 20f);

                ready = false;

                stage++;
                break;
            case 4:
                break;
            case 5:
                // Shows a second, shorter email and freezes the player each frame like stage 0;
                // ready stays off, so F cannot dismiss it.
                ready = false;

                interactPrompt.text = "";
                player.GetComponent<Rigidbody>().velocity = Vector3.zero;

                emailCanvas.enabled = true;
                kyleDisplay.SetActive(false);
                emailText.text =
                    PlayerPrefs.GetString("playerName") + ". \n \n" +
                    "        " + "Hurry up. We're running out of time. <sub> and money. </sub> keep at it.\n \n" +
                    " -|||||||||||||||";
                break;
        }
    }
}
