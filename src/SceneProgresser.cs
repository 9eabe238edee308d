using UnityEngine;
using UnityEngine.SceneManagement; //If you want to change scenes

/// <summary>
/// Loads desiredScene when F is pressed while an object tagged PlayerHip is inside this trigger.
/// </summary>
public class SceneProgresser : MonoBehaviour
{
    [Header("Info")]
    public string desiredScene; //put desired scene name here
    private bool playerHere;

    private void Update()
    {
        if(playerHere) //if player here and we press F then change scene
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                // desiredScene must name a scene in the build settings; loading happens only on
                // the frame F goes down.
                SceneManager.LoadScene(desiredScene);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PlayerHip")) //activate scene progressor
        {
            playerHere = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("PlayerHip")) //deactivate scene progressor
        {
            playerHere = false;
        }
    }
}
