/*
 * Drives the title menu as a small state machine held in progression: -1 help, 0 title, 1 name
 * entry, 2 starting. The button listeners wired in Start only change progression, and Update
 * applies the matching set of active panels every frame, so a new value shows on the next frame.
 * Confirming a non-empty name saves it to PlayerPrefs, moves to 2 and starts a coroutine that
 * slows time and music before loading the cut-scene scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement; //If you want to change scenes

public class TitleScreenScript : MonoBehaviour
{
    public GameObject startButton, helpButton, backButton, goButton, helpScreen, nameScreen, diffScreen;
    public TMP_InputField nameInput;

    public AudioSource bgMusic;
    /// <summary>
    /// Public, so the Inspector's value sets the first screen; values outside -1 to 2 match no case
    /// in Update and leave the panels as they were.
    /// </summary>
    public int progression;

    void Start()
    {
        startButton.SetActive(true);
        helpButton.SetActive(true);
        backButton.SetActive(false);
        goButton.SetActive(false);
        helpScreen.SetActive(false);
        nameScreen.SetActive(false);
        diffScreen.SetActive(false);
        nameInput.characterLimit = 10;

        bgMusic = GetComponent<AudioSource>();

        // Start and Go share StartPressed; the current progression decides whether a press opens
        // name entry or submits the name.
        startButton.GetComponent<Button>().onClick.AddListener(StartPressed);
        goButton.GetComponent<Button>().onClick.AddListener(StartPressed);
        backButton.GetComponent<Button>().onClick.AddListener(BackPressed);
        helpButton.GetComponent<Button>().onClick.AddListener(HelpPressed);
    }

    void Update()
    {
        switch(progression)
        {
            case -1: //help has been pressed
                startButton.SetActive(false);
                helpButton.SetActive(false);
                backButton.SetActive(true);
                goButton.SetActive(false);
                helpScreen.SetActive(true);
                nameScreen.SetActive(false);
                diffScreen.SetActive(false);
                break;
            case 0: //main title screen
                startButton.SetActive(true);
                helpButton.SetActive(true);
                backButton.SetActive(false);
                goButton.SetActive(false);
                helpScreen.SetActive(false);
                nameScreen.SetActive(false);
                diffScreen.SetActive(false);
                break;
            case 1: //name choice screen
                startButton.SetActive(false);
                helpButton.SetActive(false);
                backButton.SetActive(true);
                goButton.SetActive(true);
                helpScreen.SetActive(false);
                nameScreen.SetActive(true);
                diffScreen.SetActive(false);
                break;
            case 2: //initializing the game
                startButton.SetActive(false);
                helpButton.SetActive(false);
                backButton.SetActive(false);
                goButton.SetActive(false);
                helpScreen.SetActive(false);
                nameScreen.SetActive(false);
                diffScreen.SetActive(false);
                break;
        }
    }

    public void StartPressed()
    {
        switch(progression)
        {
            case 0: //move onto sceeen 1
                progression++;
                break;
            case 1: //move onto screen 2
                // An empty name keeps the screen at 1, so the game cannot start without one.
                if(nameInput.text != "")
                {
                    PlayerPrefs.SetString("playerName", nameInput.text); //using player prefs to store player info
                    print(PlayerPrefs.GetString("playerName"));
                    progression++;
                    // progression is now 2, and neither StartPressed nor HelpPressed has a case
                    // for 2, so further presses of those do nothing.
                    StartCoroutine(GoToGame());
                }
                break;
        }
    }

    public void HelpPressed()
    {
        if (progression == 0) //progression is in title screen, so open help screen
        {
            progression = -1;
        }
        else if(progression == -1)
        {
            progression = 0;
        }
    }

    public void BackPressed()
    {
        // Only -1 is below zero, so back from help returns to the title screen.
        if (progression < 0) //move forward through progression
        {
            progression++;
        }
        else if(progression > 0) //hitting back on differnet screem moves back to previous screen
        {
            progression--;
        }
    }

    IEnumerator GoToGame()
    {
        // Each step lowers timeScale by 0.02 and pitch by 0.01; WaitForSeconds uses scaled time,
        // so the real waits grow as time slows, and from 1 it takes roughly 45 steps to reach 0.1.
        while (Time.timeScale > 0.1f) //putt time down and background noise down
        {
            bgMusic.pitch -= 0.01f;
            Time.timeScale -= 0.02f;
            yield return new WaitForSeconds(0.04f);
        }
        
        bgMusic.Stop();
        SceneManager.LoadScene("AllCutScenes"); //load next scene
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CreditsScene()
    {
        SceneManager.LoadScene("Credits");
    }
}
