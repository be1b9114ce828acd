/*
 * Simulates a radio that the player tunes to find ghosts. Start collects the GhostController of
 * every object tagged Ghost. Each frame, input moves the frequency within its range and refreshes
 * the label and slider, and then ghost volumes are recomputed. Every known ghost is muted, and
 * only ghosts in the zone set by GhostZoneController are raised, louder the closer their frequency
 * is to the tuned one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RadioController : MonoBehaviour
{
    public Text frequencyText;
    public Slider frequencySlider;
    public AudioSource radioSource;
    [HideInInspector]
    public GhostZoneController currentGhostZone;

    public float startFrequency = 1000f;
    public float frequencyFalloff = 60f;
    public float frequencyChangeSpeed = 300f;
    public float lowerFrequencyRange = 535f;
    public float upperFrequencyRange = 1700f;

    private List<GhostController> ghost = new List<GhostController>();
    private List<GhostController> activeGhost = new List<GhostController>();
    private float frequency = 0f;
    GameObject[] ghostObject;
    int i;

    private void Start()
    {
        if(frequency == 0)
        {
            frequency = startFrequency;
        }
        ghostObject = GameObject.FindGameObjectsWithTag("Ghost");
        for (i = 0; i < ghostObject.Length; i++)
        {
            ghost.Add(ghostObject[i].GetComponent<GhostController>());
            
        }
        UpdateFrequency();
    }

    private void Update()
    {
        FrequencyControl();
        UpdateVolume();
    }

    private void UpdateVolume()
    {
        // Every ghost is silent unless in the current zone.
        for (i = 0; i < ghost.Count; i++)
        {
            ghost[i].ghostAudioSource.volume = 0;
        }
        //Find Ghost In Room
        if (currentGhostZone != null)
        {
            // This shares the zone's own list rather than a copy, so ghosts that enter or leave
            // the zone show up at once.
            activeGhost = currentGhostZone.ghostInRoom;
        }
        else if(activeGhost.Count != 0)
        {
            for (i = 0; i < activeGhost.Count; i++)
            {
                // Silences ghosts from the zone just left.
                activeGhost[i].ghostAudioSource.volume = 0;
            }
            activeGhost = new List<GhostController>();
        }

        for (i = 0; i < activeGhost.Count; i++)
        {
            // Volume is sqrt(1 - (d/falloff)^2), clamped at 0, where d is the frequency gap. With
            // a falloff of 60, d of 0 gives 1, d of 36 gives 0.8, and d of 60 or more gives 0.
            activeGhost[i].ghostAudioSource.volume = Mathf.Sqrt(Mathf.Max(0, 1 - Mathf.Pow(Mathf.Abs(frequency - activeGhost[i].frequency) / frequencyFalloff,2)));
        }
        
    }

    private void FrequencyControl()
    {
        if (Input.GetAxis("Change Frequency") != 0)
        {
            frequency += Input.GetAxis("Change Frequency") * frequencyChangeSpeed * Time.deltaTime;
            frequency = Mathf.Max(lowerFrequencyRange, Mathf.Min(upperFrequencyRange, frequency)) ;
            UpdateFrequency();
        }
    }

    public void UpdateFrequency()
    {
        // Values below 1000 show three digits with KHz, so 535 shows as 535 KHz. Values of 1000
        // and above are divided by 1000, so 1700 shows as 1.70 MHz.
        if (frequency < 1000)
        {
            frequencyText.text = frequency.ToString("000") + " KHz";
        }
        else
        {
            frequencyText.text = (frequency/1000).ToString("0.00") + " MHz";
        }
        frequencySlider.value = frequency;
    }

    public void AddActiveGhost(GhostController newGhost)
    {
        ghost.Add(newGhost);
    }

    public void RemoveActiveGhost(GhostController newGhost)
    {
        ghost.Remove(newGhost);
    }
}
