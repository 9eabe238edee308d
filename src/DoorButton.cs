/*
 * While the player is inside this trigger, message is shown as the interact prompt, and pressing F
 * plays the button sound and the button and door animations.
 */
using UnityEngine;

public class DoorButton : MonoBehaviour
{
    [Header("Components")]
    public Animation buttonPush;
    public Animation doorOpen;

    public string message;

    public AudioSource buttonSound;

    bool playerHere;
    bool opened;

    PlayerScript player;
    void Update()
    {
        if (playerHere && Input.GetKeyDown(KeyCode.F) && !opened) {
            buttonSound.Play();
            // opened stays true, so the button works only once and re-entering no longer shows the
            // prompt.
            opened = true;
            buttonPush.Play();
            // Any exception from the door animation is swallowed, so the prompt is still cleared
            // afterward.
            try {
                doorOpen.Play();
            } catch (System.Exception) {
            }     
            player.interactText.text = "";
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerHip") && !opened) {
            playerHere = true;
            player = other.transform.parent.parent.parent.GetComponent<PlayerScript>();

            player.interactText.text = message;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerHip")) {
            playerHere = false;
            player.interactText.text = "";
        }
    }
}
