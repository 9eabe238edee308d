using UnityEngine;

public class TutorialMessageBox : MonoBehaviour
{
    public string message;
    public GameObject manager;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Fires for a Player-tagged collider; manager must carry a TutorialLevelHUD.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            manager.GetComponent<TutorialLevelHUD>().SetPrompt(message); //put prompt on screen when player runs into it
            // Destroying the box makes its prompt show once.
            Destroy(gameObject); //one time use prop for tut messages, goodbye
        }
    }
}
