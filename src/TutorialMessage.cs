/*
 * Shows a sequence of messages in a panel owned by the player while the player's hip collider is
 * inside this trigger, stepping through them with F. index persists across visits, so leaving and
 * re-entering resumes at the same message, and once the last one is closed index passes the end
 * and the trigger no longer opens the panel.
 */
using UnityEngine;
using TMPro;

public class TutorialMessage : MonoBehaviour
{
    [Header("Message Stuff")]
    public string[] messages;
    private bool playerHere;
    private int index;
    private TextMeshProUGUI tutText, contText;
    private GameObject tutObj;

    void Update()
    {
        if(playerHere && Input.GetKeyDown(KeyCode.F)) //if player is here and presses F, message boxes will scroll
        {
            // With three messages, F at index 0 and 1 shows messages 1 and 2; F at index 2 closes
            // the panel and sets index to 3.
            if(index < messages.Length-1) //number of messages
            {
                index++;
                tutText.text = messages[index];
                if(index == messages.Length-1) //last message
                {
                    contText.text = "Press F to close prompt";
                }
            }
            else
            {
                index++;
                playerHere = false; //done with messages
                tutObj.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) //player activates tutorial messages
    {
        if(other.CompareTag("PlayerHip") && index < messages.Length)
        {
            playerHere = true;

            // The PlayerScript is looked up three parents above the hip collider.
            tutText = other.transform.parent.parent.parent.GetComponent<PlayerScript>().tutorialText;
            contText = other.transform.parent.parent.parent.GetComponent<PlayerScript>().continueText;
            tutObj = other.transform.parent.parent.parent.GetComponent<PlayerScript>().tutorialContainer;

            tutObj.SetActive(true);

            tutText.text = messages[index];
            if(index == messages.Length-1)
            {
                contText.text = "Press F to close prompt";
            }
            else
            {
                contText.text = "Press F for the next message";
            }
        }      
    }

    private void OnTriggerExit(Collider other) //player deactivates tutorial messages
    {
        if(other.CompareTag("PlayerHip") && tutObj != null) //no panel if the entry was skipped
        {
            playerHere = false;
            tutObj.SetActive(false);
            tutText.text = "";
        }
    }
}
