/*
 * Handles player death: Die disables movement and radio control and sets a flag, after which
 * Update runs Fade every frame. Fade advances a timer and drives film grain, a black overlay and a
 * mixer parameter from it, then reloads the current scene once more than five seconds have passed.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour {

    private bool isDead = false;
    public AnimationCurve deathFade;
    public AnimationCurve grainFade;
    public FirstPersonController firstPersonController;
    public RadioController radioController;
    public NoiseAndScratches noiseAndScratches;
    public Image fadeImage;
    public AudioMixer masterMix;
    private float step = 0;

    // Update is called once per frame
    void Update () {

        if (isDead)
        {
            Fade();
        }
    }
    
    public void Die()
    {
        isDead = true;
        firstPersonController.enabled = false;
        radioController.enabled = false;
    }

    public void Fade()
    {
        step += Time.deltaTime;
        noiseAndScratches.grainIntensityMin = grainFade.Evaluate(step);
        noiseAndScratches.grainIntensityMax = grainFade.Evaluate(step);
        fadeImage.color = new Vector4(0, 0, 0, deathFade.Evaluate(step));
        // StaticVolume rises by 4 for each second since death, so it is 8 after two seconds.
        masterMix.SetFloat("StaticVolume", step * 4);
        if (step > 5)
        {
            masterMix.SetFloat("StaticVolume", 0);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        
    }
}
