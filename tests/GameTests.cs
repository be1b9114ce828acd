/*
 * Drives the game through Game.Run, with the same commands the example reads from standard input,
 * and asserts on the components' fields. The constructor runs before each test, so each test gets
 * a freshly built scene 0 and a new mixer, while statics such as SceneManager.loads and Input.axes
 * carry over. Player, Radio and Ghost1 look their objects up on every use, so after a reload they
 * return the rebuilt ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's scene is static, so the tests share one class and run one at a time.
public class GameTests
{
    public GameTests() => Game.Start();

    static GameObject Player => GameObject.Find("player");
    static RadioController Radio => Player.GetComponent<RadioController>();
    static GhostController Ghost1 => GameObject.Find("ghost1").GetComponent<GhostController>();

    [Fact]
    public void TuningMovesTheFrequencyAndStopsAtTheBand()
    {
        // One idle frame should leave the radio at 1000, shown as "1.00 MHz"; ten frames at axis 1
        // should add 300, and 100 frames at -1 should stop at 535 rather than go lower.
        Game.Run("wait 0.1");
        Assert.Equal("1.00 MHz", Radio.frequencyText.text);
        Assert.Equal(1000, Radio.frequencySlider.value);
        Game.Run("wait 1 1");
        Assert.Equal("1.30 MHz", Radio.frequencyText.text);
        Assert.Equal(1300, Radio.frequencySlider.value, 0.01);
        Game.Run("wait 10 -1");
        Assert.Equal("535 KHz", Radio.frequencyText.text);
        Assert.Equal(535, Radio.frequencySlider.value);
    }

    [Fact]
    public void AGhostInTheZoneIsHeardNearItsFrequencyOnly()
    {
        Game.Run("enter player zone");
        Game.Run("enter ghost1 zone");
        Game.Run("wait 0.1");
        Assert.Equal(0, Ghost1.ghostAudioSource.volume);
        // Nine frames at axis -1 tune toward ghost1's 700, after which the volume is expected near
        // 0.87; it must drop to 0 when either the ghost or the player leaves the zone.
        Game.Run("wait 0.9 -1");
        Assert.Equal(0.87, Ghost1.ghostAudioSource.volume, 0.01);
        Game.Run("exit ghost1 zone");
        Game.Run("wait 0.1");
        Assert.Equal(0, Ghost1.ghostAudioSource.volume);
        Game.Run("enter ghost1 zone");
        Game.Run("wait 0.1");
        Game.Run("exit player zone");
        Game.Run("wait 0.1");
        Assert.Equal(0, Ghost1.ghostAudioSource.volume);
    }

    [Fact]
    public void ZonesTrackGhostsAndTheLastZoneEntered()
    {
        var zone = GameObject.Find("zone").GetComponent<GhostZoneController>();
        // This zone is made after the scene was built and gets no frame, which trigger delivery
        // does not need.
        var other = new GameObject("other");
        other.AddComponent<Collider>();
        var otherZone = other.AddComponent<GhostZoneController>();
        Game.Run("enter player zone");
        Assert.True(Radio.radioSource.isPlaying);
        Game.Run("enter ghost1 zone");
        Assert.Equal(new[] { Ghost1 }, zone.ghostInRoom);
        Game.Run("exit ghost1 zone");
        Assert.Empty(zone.ghostInRoom);
        Game.Run("enter player other");
        // Leaving the first zone after entering the second must keep the second as current and
        // still stop radioSource.
        Game.Run("exit player zone");
        Assert.Same(otherZone, Radio.currentGhostZone);
        Assert.False(Radio.radioSource.isPlaying);
        Game.Run("exit player other");
        Assert.Null(Radio.currentGhostZone);
    }

    [Fact]
    public void AnUnsetGhostFrequencyIsDrawnInTheBand()
    {
        Game.Run("wait 0.1");
        Assert.InRange(GameObject.Find("ghost2").GetComponent<GhostController>().frequency, 535, 1700);
        Assert.Equal(700, Ghost1.frequency);
    }

    [Fact]
    public void AGhostPatrolsItsNodesThenReturnsToItsSpawn()
    {
        // Legs of 2, 2, about 2.83 and 2 units are each expected to finish in one 0.1 s frame at
        // speed 100, landing exactly on the point, as the stub's exact Vector3 == requires.
        GameObject.Find("ghost1").GetComponent<GhostAI>().speed = 100;
        foreach (var at in new[] { new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 0), new Vector3(2, 0, 0) })
        {
            Game.Run("wait 0.1");
            Assert.Equal(at, Ghost1.transform.position);
        }
    }

    [Fact]
    public void AGhostTouchingThePlayerFadesAndReloads()
    {
        // loads is static and grows across tests, so only the increase is checked.
        int loads = SceneManager.loads;
        Game.Run("wait 0.1");
        Game.Run("enter ghost1 ghost2");
        Game.Run("enter ghost1 player");
        Game.Run("wait 1 1");
        var manager = Player.GetComponent<PlayerManager>();
        // The frequency is expected unchanged despite the axis, and 0.2 is the 0-to-5 s ramp
        // evaluated at 1 s.
        Assert.Equal("1.00 MHz", Radio.frequencyText.text);
        Assert.Equal(0.2, manager.fadeImage.color.w, 0.001);
        Assert.Equal(0.2, manager.noiseAndScratches.grainIntensityMax, 0.001);
        manager.masterMix.GetFloat("StaticVolume", out float volume);
        Assert.Equal(4, volume, 0.001);
        // After 4.5 s more the scene is expected to have reloaded once, with StaticVolume back at
        // 0 in the mixer kept across loads.
        Game.Run("wait 4.5");
        manager.masterMix.GetFloat("StaticVolume", out volume);
        Assert.Equal(0, volume);
        Assert.Equal(loads + 1, SceneManager.loads);
        Assert.True(Radio.enabled);
        Assert.Equal("1.00 MHz", Radio.frequencyText.text);
    }

    [Fact]
    public void TheKeyIsPickedUpOnceAndTheChainKeepsDuplicates()
    {
        Game.Run("enter player key");
        var chain = Player.GetComponent<KeyChain>();
        Assert.True(chain.HasKey("Red"));
        Assert.True(chain.keySound.isPlaying);
        // The key's object is expected gone after pickup, and the chain counts duplicates: two
        // Reds need two removals.
        Assert.Null(GameObject.Find("key"));
        chain.AddKey("Red");
        chain.RemoveKey("Red");
        Assert.True(chain.HasKey("Red"));
        chain.RemoveKey("Red");
        Assert.False(chain.HasKey("Red"));
    }

    [Fact]
    public void TouchingTheExitPlaysTheWinAudio()
    {
        Game.Run("enter player exit");
        Assert.True(GameObject.Find("exit").GetComponent<WinAudio>().winAudio.isPlaying);
    }
}
