/*
 * Ends the game when the player presses F inside this trigger. It plays the fade, stops
 * MusicManager from switching songs, disables PlayerScript, then plays an explosion and loads
 * desiredScene. The music and player references are taken from the object entering the trigger, so
 * they are set only after an entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class EndGameButton : MonoBehaviour
{
    [Header("Info")]
    public string desiredScene;
    public AudioSource explodeSound;
    public Animation fadeAnim;

    public float volDecreaseSpeed;

    bool playerHere;
    MusicManager playerMusic;
    PlayerScript player;

    bool stopMusic;
    private void Update()
    {
        if (playerHere) {
            // Once the ending has started, F does nothing more.
            if (Input.GetKeyDown(KeyCode.F) && !stopMusic) {
                EndGame();
            }
        }

        if (stopMusic) {
            // Each frame moves the current song's volume a volDecreaseSpeed fraction toward zero;
            // with 0.1, a volume of 1 becomes 0.9, then 0.81.
            playerMusic.songs[playerMusic.curSong].volume = Mathf.Lerp(playerMusic.songs[playerMusic.curSong].volume, 0, volDecreaseSpeed);
        }
    }

    private void EndGame() {
        fadeAnim.Play();

        stopMusic = true;
        // Stopping the repeating check means a fading song that ends is not replaced.
        playerMusic.CancelInvoke("CheckSong");
        player.enabled = false;

        StartCoroutine(DelayedSound());
    }
    IEnumerator DelayedSound() {
        yield return new WaitForSeconds(1.5f);
        explodeSound.Play();
        // The explosion comes 1.5 seconds after F and the scene load 9.5 seconds after it.
        yield return new WaitForSeconds(8f);
        SceneManager.LoadScene(desiredScene);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerHip")) {
            playerHere = true;
            // BackroundMusic is a child of the root three levels above the hip collider.
            playerMusic = other.transform.parent.parent.parent.Find("BackroundMusic").GetComponent<MusicManager>();
            player = other.transform.parent.parent.parent.GetComponent<PlayerScript>();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerHip")) {
            playerHere = false;
        }
    }
}
