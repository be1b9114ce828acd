/*
 * Plays the win sound when any collider enters this trigger.
 */
using UnityEngine;

public class WinAudio : MonoBehaviour
{
    public AudioSource winAudio;

    private void OnTriggerEnter(Collider col)
    {
        winAudio.Play();
    }
}
