using UnityEngine;
using TMPro;

public class doorScript : MonoBehaviour
{
    public GameObject manager;
    public TMP_Text interactPrompt;
    private bool ready;
    void Start()
    {
        
    }

    void Update()
    {
        // While the player stands at the door, F moves the cut scene on one stage.
        if(ready && Input.GetKeyDown(KeyCode.F))
        {
            manager.GetComponent<CutSceneScript>().stage++;
        }
    }

    /// <summary>
    /// Shows the door prompt while a Player-tagged collider is inside; leaving clears it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            ready = true;
            interactPrompt.text = "Press F to open door";
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player")
        {
            interactPrompt.text = "";
            ready = false;
        }
    }
}
