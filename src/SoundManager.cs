using UnityEngine;

/// <summary>
/// Plays the music on its AudioSource; the music is muted while an ad covers the game.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager> {

    public void MuteMusicWhenMinimised() {
        GetComponent<AudioSource>().mute = true;
    }

    public void UnmuteMusicWhenMaximised() {
        GetComponent<AudioSource>().mute = false;
    }
}
