using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Disables its own Button after a click, so it works once until re-enabled.
/// </summary>
public class hudbutton : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Needs a Button on this object.
        GetComponent<Button>().onClick.AddListener(TaskOnClick); //quick version for buttons HUD
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void TaskOnClick()
    {
        GetComponent<Button>().interactable = false; //make button uninteractable if pressed
    }
}
