/*
 * Plays songs in random order without repeats until each has played, checking once a second
 * whether the current one has ended; EndGameButton reads curSong to fade the music.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    [Header("Music")]
    public AudioSource[] songs;
    [HideInInspector]
    public int curSong;
    public int startingSong;
    List<AudioSource> playedSongs = new List<AudioSource>();

    void Start()
    {
        songs[startingSong].Play();
        curSong = startingSong;

        // A lone song is left unrecorded, so CheckSong can pick it again when it ends.
        if (songs.Length > 1) {
            playedSongs.Add(songs[startingSong]);
        }
        InvokeRepeating("CheckSong", 1f, 1f);
    }

    void CheckSong() {
        if (!songs[curSong].isPlaying) {
            Debug.Log("Song Changed");
            curSong = Random.Range(0, songs.Length);

            while (playedSongs.Contains(songs[curSong])) {
                curSong = Random.Range(0, songs.Length);
            }
            songs[curSong].Play();
            playedSongs.Add(songs[curSong]);
            // Clearing once the list is full always leaves a song free for the loop above; with
            // three songs, the pick that fills the list can be picked again right away.
            if (playedSongs.Count == songs.Length) {
                playedSongs.Clear();
            }
        }
    }
}
