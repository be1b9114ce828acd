// Does the engine's part for the scripts in src/: builds the scene in code, runs the frames,
// delivers the triggers and feeds the player's input, read as commands from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public static class Game
{
    /// <summary>
    /// Reads commands until standard input ends and prints the State line after each; any
    /// exception, including a blank or unknown command, becomes an error line and the loop goes on.
    /// </summary>
    static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Run(line);
                Console.WriteLine(State());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Creates the mixer (an asset, so it outlives reloads), registers the scene as 0 and loads it.</summary>
    public static void Start()
    {
        var mixer = new AudioMixer();
        // LoadScene clears Engine.objects before calling this builder, so every load, reloads
        // included, builds all objects afresh while the captured mixer stays the same.
        SceneManager.builders[0] = () => Build(mixer);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// All the player's parts sit on the one player object; the radio's AudioSource is added before
    /// the key sound, so player.GetComponent&lt;AudioSource&gt;() returns the radio's.
    /// </summary>
    static void Build(AudioMixer mixer)
    {
        var player = Make("player", "Player");
        var radio = player.AddComponent<RadioController>();
        radio.frequencyText = player.AddComponent<Text>();
        radio.frequencySlider = player.AddComponent<Slider>();
        radio.radioSource = player.AddComponent<AudioSource>();
        player.AddComponent<KeyChain>().keySound = player.AddComponent<AudioSource>();
        var manager = player.AddComponent<PlayerManager>();
        manager.radioController = radio;
        manager.firstPersonController = player.AddComponent<FirstPersonController>();
        manager.noiseAndScratches = player.AddComponent<NoiseAndScratches>();
        manager.fadeImage = player.AddComponent<Image>();
        manager.masterMix = mixer;
        // Both curves rise from 0 at time 0 to 1 at time 5 and then hold, so Evaluate(1) gives
        // 0.2.
        manager.deathFade = AnimationCurve.Linear(0, 0, 5, 1);
        manager.grainFade = AnimationCurve.Linear(0, 0, 5, 1);

        var patrol = Ghost("ghost1", 700).AddComponent<GhostAI>();
        patrol.node = new[] { Node("node1", 2, 0), Node("node2", 2, 2) };
        // ghost2 starts at frequency 0, which the tests expect to become a value in 535 to 1700
        // after the first frame.
        Ghost("ghost2", 0).transform.position = new Vector3(5, 0, 0);
        Make("zone").AddComponent<GhostZoneController>();
        Make("key").AddComponent<KeyController>().keyID = "Red";
        var exit = Make("exit");
        exit.AddComponent<WinAudio>().winAudio = exit.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Each object gets a Collider because Engine.Trigger passes each side the other's Collider,
    /// which would be null otherwise.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.AddComponent<Collider>();
        return obj;
    }

    static GameObject Ghost(string name, float frequency)
    {
        var obj = Make(name, "Ghost");
        var ghost = obj.AddComponent<GhostController>();
        ghost.frequency = frequency;
        ghost.ghostAudioSource = obj.AddComponent<AudioSource>();
        ghost.ghostAudioSource.volume = 0;
        return obj;
    }

    static Transform Node(string name, float x, float z)
    {
        var node = new GameObject(name).transform;
        node.position = new Vector3(x, 0, z);
        return node;
    }

    /// <summary>"wait SECONDS [AXIS]" runs frames of 0.1 s with the "Change Frequency" axis held; "enter A B" / "exit A B" trigger.</summary>
    public static void Run(string line)
    {
        // A blank line gives an empty array and word[0] throws; a missing argument throws the same
        // way.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word[0] == "wait")
        {
            // The axis holds for every frame of this wait and resets to 0 when omitted, so input
            // does not carry into the next command.
            Input.axes["Change Frequency"] = word.Length > 2 ? float.Parse(word[2]) : 0;
            // The frame count is seconds × 10 rounded to even: "wait 0.25" runs 2 frames, "wait 1"
            // runs 10, and zero or less runs none.
            for (int frames = (int)Math.Round(float.Parse(word[1]) * 10); frames > 0; frames--)
                Engine.Frame(0.1f);
        }
        else if (word[0] == "enter" || word[0] == "exit")
            Engine.Trigger(Find(word[1]), Find(word[2]), word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
        else
            throw new Exception("unknown command " + word[0]);
    }

    /// <summary>
    /// Throws instead of returning null, so an unknown or destroyed object becomes an error line.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no object " + name);

    static string State()
    {
        var player = Find("player");
        var radio = player.GetComponent<RadioController>();
        var manager = player.GetComponent<PlayerManager>();
        // Before any script sets StaticVolume, GetFloat fails and leaves staticVolume at 0.
        manager.masterMix.GetFloat("StaticVolume", out float staticVolume);
        // Ghosts come in Engine.objects order, which is creation order since the last load.
        var ghosts = GameObject.FindGameObjectsWithTag("Ghost").Select(g => g.GetComponent<GhostController>())
            .Select(g => $"{g.gameObject.name} {g.transform.position} {g.frequency:0} vol {g.ghostAudioSource.volume:0.00}");
        return $"{radio.frequencyText.text} slider {radio.frequencySlider.value:0} static {radio.radioSource.isPlaying} | "
            + string.Join(" | ", ghosts) + $" | Red {player.GetComponent<KeyChain>().HasKey("Red")}"
            + $" fade {manager.fadeImage.color.w:0.00} grain {manager.noiseAndScratches.grainIntensityMin:0.00}"
            + $" StaticVolume {staticVolume:0.0} win {Find("exit").GetComponent<WinAudio>().winAudio.isPlaying} loads {SceneManager.loads}";
    }
}
