using UnityEngine;
using UnityEngine.SceneManagement; //If you want to change scenes

/// <summary>
/// Shows the tutorial choice while a PlayerHip-tagged object is inside, freeing the cursor so the
/// choice can be clicked.
/// </summary>
public class TutorialDecider : MonoBehaviour
{
    [Header("TutorialStuff")]
    public GameObject tutorialDeciderUI;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerHip")) //if player hits collider, show UI prompt about choice to go to tutorial or not
        {
            tutorialDeciderUI.SetActive(true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerHip")) //deactivate UI promtp about final decision
        {
            tutorialDeciderUI.SetActive(false);
            // Leaving hides the choice and locks the cursor again for play.
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    public void PlayTutorial()
    {
        // Scene names here must match scenes in the build settings.
        SceneManager.LoadScene("Level 2"); //load tutorial if players chooses tutorial
    }

    public void PlayNormalGame()
    {
        SceneManager.LoadScene("Level 4"); //skip over tutorial if player chooses no tutorial
    }
}
