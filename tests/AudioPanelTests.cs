/*
 * Checks the audio panel against a global music source, a looping auto-play Sound, a Sounds group
 * and a narration source. ToggleButtons shows or hides both buttons, and Toggle mutes or unmutes
 * music and sounds and swaps the button sprite between state[0] and state[1]. ToggleNarration
 * mutes the narration and shows state[3], and Reset reapplies whatever Global.music and
 * Global.dialog hold. The steps run in order, each starting from the state the previous one left.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class AudioPanelTests : SceneTest
{
    [Fact]
    public void PanelOpensAndItsTogglesMuteSoundsMusicAndNarration()
    {
        Global global = null;
        AudioMaster am = null;
        Sound sound = null;
        Sounds sounds = null;
        AudioSource narration = null;
        Host.Build(() =>
        {
            MainCamera();
            global = MakeGlobal();
            sound = MakeSound("bird");
            sound.autoPlay = true;
            sound.loop = true;
            sounds = MakeSounds("notes", 2);
            narration = Make("Page", null, typeof(AudioSource)).GetComponent<AudioSource>();
            am = AudioMaster(Music(), narration, sound);
            am.souns = new[] { sounds };
        });
        Host.Step();
        AudioSource music = global.GetComponents<AudioSource>()[0];
        // Sound 1 of the group starts here, so the group has a playing source for the mute to
        // stop.
        sounds.Play(1);
        Assert.True(music.isPlaying);

        am.ToggleButtons();
        Assert.False(am.button.gameObject.activeSelf);
        Assert.False(am.narrationButton.gameObject.activeSelf);
        am.ToggleButtons();
        Assert.True(am.narrationButton.gameObject.activeSelf);

        am.Toggle();
        Assert.False(Global.music);
        Assert.False(music.isPlaying);
        Assert.True(sound.mute && Source(sound).mute && !sound.isPlaying);
        Assert.True(sounds.mute && !Source(sounds).isPlaying);
        Assert.Same(am.state[1], am.button.sprite);
        am.Toggle();
        Assert.True(music.isPlaying);
        Assert.True(!sound.mute && sound.isPlaying);
        Assert.False(sounds.mute);
        Assert.Same(am.state[0], am.button.sprite);

        narration.clip = Clip("page", 20);
        narration.Play();
        am.ToggleNarration();
        Assert.False(Global.dialog);
        Assert.True(narration.mute);
        Assert.Same(am.state[3], am.narrationButton.sprite);

        // The flags are set by hand to show that Reset follows the Global values rather than the
        // panel's last toggle.
        Global.music = false;
        Global.dialog = true;
        am.Reset();
        Assert.True(sound.mute);
        Assert.False(narration.mute);
        Assert.Same(am.state[2], am.narrationButton.sprite);
    }
}
