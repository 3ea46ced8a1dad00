using UnityEngine;

/// <summary>
/// Plays the game's sounds by number through this object's AudioSource.
/// </summary>
public class AudioBox : MonoBehaviour
{
    public AudioClip[] sounds;

    public void PlaySound(int number)
    {
        GetComponent<AudioSource>().PlayOneShot(sounds[number]);
    }
}
