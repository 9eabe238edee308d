/*
 * Shows a pre-level briefing screen while player control is off, and hands control back when the
 * player presses F. Start picks the message by scene name, enables the tutorial toggle only in the
 * cutscene scene, and skips the screen entirely in Level1. Update waits until all six buttons in
 * randomButtons are non-interactable, then marks the screen ready. In the cutscene scene it also
 * points the door's scene change to Level 2 or Level 4 depending on the toggle. In that scene the
 * message text is also replaced with a random one every frame.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreLevelInfoScript : MonoBehaviour
{
    public GameObject infoScreen;
    public TMP_Text messageBlock;
    public TMP_Text continuePrompt;
    public Toggle tutorialToggle;
    public GameObject tutorial;
    public bool playingTutorial;
    public GameObject door;
    private bool ready;
    public GameObject player;
    public AudioSource screenNoise;
    public AudioClip haunted;
    /// <summary>
    /// Update reads indexes 0 to 5, so all six slots must be filled.
    /// </summary>
    public Button[] randomButtons = new Button[6];

    // Start is called before the first frame update
    void Start()
    {
        // Looked up by name, so the player object must be called Player.
        player = GameObject.Find("Player");
        // Movement stays off until the briefing is dismissed.
        player.GetComponent<PlayerScript>().enabled = false;

        string sceneName = SceneManager.GetActiveScene().name;
        // Both are hidden and disabled by default; only the cutscene scene turns them back on.
        tutorial.SetActive(false);
        tutorialToggle.enabled = false;
        if (sceneName == "AllCutScenes")
        {
            tutorial.SetActive(true);
            tutorialToggle.enabled = true;
            // The door is found only here, and Update touches it only under the same scene check.
            door = GameObject.Find("DoorButton");
        }
        if(sceneName == "Level1")
        {
            // Level1 has no briefing: control is restored and the screen hidden at once.
            player.GetComponent<PlayerScript>().enabled = true;
            this.gameObject.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            messageBlock.text = "lvl1";
            screenNoise.clip = haunted;
            screenNoise.Play();
        }
        if (sceneName == "Level 2")
        {
            messageBlock.text = "Good work. The danger pings are getting stronger as you get deeper, so keep a sharp eye out. I'm also picking up trace amounts of radiation similar to the battery packs on your drone. I wonder what the heck these squatters are doing down there.";
        }
        if (sceneName == "Level 3")
        {
            messageBlock.text = "Stay on high alert. Looks like there are a bunch of lifesigns approaching your position, and quickly too. Also, I'm getting the idea that these guys are up to something bad. Real bad. Keep going deeper, and I'll try and do what I can to get to the bottom of this. \n Best of luck, \n Dr. {RED}";
        }
        if (sceneName == "Level 4")
        {
            messageBlock.text = "I found some old case files on what's happening in the abandoned lab. This isn't good at all. These guys are a group of rogue ex-pegasus scientists and lackeys, and it looks like they're out for revenge. I still have no idea what they'd want with one of our old labs, though. \n See you on the next floor. \n Dr. {RED}";
        }
        if (sceneName == "Level 5")
        {
            messageBlock.text = "I've finished decrypting the rest of the files, and its not looking good for us. I found something that looks like blueprints for a giant laser cannon, and it looks like it was made by Pegasus quite a while ago. These next few tunnels should bring you close to it, and I need you to try and find a way to disable it. \n Dr. {RED}";
        }
        if (sceneName == "Level 6")
        {
            messageBlock.text = "I know what it is. Its a mass scale grav-inverter - like the one on your suit but over a million times more powerful, and they're planning to fire it at the moon. Luckily, this room has a hidden compartment where you can self-destruct the entire facility. Its up to you to find it. Good Luck.";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame while this screen is active, overriding the locked cursor set by the
        // player script.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // The scan counts as complete only once none of the six buttons can be pressed.
        if (!randomButtons[0].interactable &&
            !randomButtons[1].interactable &&
            !randomButtons[2].interactable &&
            !randomButtons[3].interactable &&
            !randomButtons[4].interactable &&
            !randomButtons[5].interactable)
        {
            // Evaluated every frame after the scan, so the door's destination follows the toggle
            // until F is pressed.
            if(tutorialToggle.enabled && tutorialToggle.isOn)
            {
                if (SceneManager.GetActiveScene().name == "AllCutScenes")
                {
                    door.GetComponent<SceneProgresser>().desiredScene = "Level 2";
                }
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "AllCutScenes")
                {
                    door.GetComponent<SceneProgresser>().desiredScene = "Level 4";
                    playingTutorial = false;
                }
            }
            
            continuePrompt.text = "Scan complete. Press F to start video feed.";
            ready = true;
        }

        string sceneName = SceneManager.GetActiveScene().name;
        if(sceneName == "AllCutScenes")
        {
            // The int overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2,
            // rolled again each frame.
            int randint = Random.Range(0, 3);
            switch (randint)
            {
                case 0:
                    messageBlock.text = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
                    break;
                case 1:
                    messageBlock.text = "At vero eos et accusamus et iusto odio dignissimos ducimus qui blanditiis praesentium voluptatum deleniti atque corrupti quos dolores et quas molestias excepturi sint occaecati cupiditate non provident, similique sunt in culpa qui officia deserunt mollitia animi, id est laborum et dolorum fuga. Et harum quidem rerum facilis est et expedita distinctio. Nam libero tempore, cum soluta nobis est eligendi optio cumque nihil impedit quo minus id quod";
                    break;
                case 2:
                    messageBlock.text = "well what happened to Cyberpunk 0 and Cyberpunk 1 and Cyberpunk 2 and Cyberpunk 3 and Cyberpunk 4 and Cyberpunk 5 and Cyberpunk 6 and Cyberpunk 7 and Cyberpunk 8 and Cyberpunk 9 and Cyberpunk 10 and Cyberpunk 11 and Cyberpunk 12 and Cyberpunk 13 and Cyberpunk 14 and Cyberpunk 15 and Cyberpunk 16 and Cyberpunk 17 and Cyberpunk 18 and Cyberpunk 19 and Cyberpunk 20 and Cyberpunk 21 and Cyberpunk 22 and Cyberpunk 23 and Cyberpunk 24 and Cyberpunk 25";
                    break;
                case 3:
                    messageBlock.text = "1011010101  10 1010 00101010101110101  1101010011010101001 10  011101 10110 1 11101010001001 10 101010100 1010101010110101 10101010101010101001 10 110 01  0101001110101 100110 110 101 0101 110 0010 0101 10 101 110 10101 01  0101 00010 101 1 0 10 10 1 0 10 10 10 110  10 1001  0 10 1010 10100 10 10010110 101010101 0110 01010 1001010 10 01 110 10100 10 101 0101 0 0101010 0101 010 101 1010101 1 010 111010 1 010 01 1010 0101 010 100 10 101 10101010110";
                    break;
                case 4:
                    messageBlock.text = "";
                    break;
                case 5:
                    messageBlock.text = "";
                    break;
            }
        }

        // ready becomes true only once the scan is complete, so F does nothing before that.
        if (ready && Input.GetKeyDown(KeyCode.F))
        {
            player.GetComponent<PlayerScript>().enabled = true;
            this.gameObject.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // The cutscene scene skips the haunted clip.
            if (sceneName != "AllCutScenes")
            {
                screenNoise.clip = haunted;
                screenNoise.Play();
            }

        }
    }

}
