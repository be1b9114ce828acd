/*
 * Gives a ghost a radio frequency and kills any player that enters its trigger. A frequency left
 * at 0 is replaced in Start by a random value between the lower and upper range.
 */
using UnityEngine;

public class GhostController : MonoBehaviour
{
    public AudioSource ghostAudioSource;
    public float frequency = 0.0f;
    public float lowerFrequencyRange= 535f;
    public float upperFrequencyRange = 1700f;

    private void Start()
    {
        if (frequency == 0)
        {
            frequency = Random.Range(lowerFrequencyRange, upperFrequencyRange);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" )
        {
            col.gameObject.GetComponent<PlayerManager>().Die();
        }
    }

}
