/*
 * Sets its AudioSource to quarter volume and disables it when the saved Music value is "no".
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    void Start()
    {
        GetComponent<AudioSource>().volume = 0.25f;
        if(PlayerPrefs.GetString("Music") == "no")
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }
}
