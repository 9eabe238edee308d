using UnityEngine;
using TMPro;

public class TutorialLevelHUD : MonoBehaviour
{
    public TMP_Text hudTitle;

    void Start()
    {
        // Shown once on load; F blanks it until a TutorialMessageBox sets a new prompt.
        hudTitle.text = "Welcome to Training & Orientation. Here you will learn to finely maneuver your ExoRunner Suit. Press F to clear / cycle instructions."; //default message
    }

    void Update()
    {
        // F clears any prompt, including ones set through SetPrompt.
        if(Input.GetKeyDown(KeyCode.F))
        {
            ClearPrompt(); //press F to clear prompt
        }
    }

    public void ClearPrompt()
    {
        hudTitle.text = ""; //set screen to be empty
    }

    public void SetPrompt(string str)
    {
        hudTitle.text = str; //write new prompt on screen
    }
}
