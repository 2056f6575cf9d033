/*
 * Loads Home to check start-up: the global object, recording support, version label, menu
 * foreground, letterboxed camera and theme music. It then checks that a second Home load keeps the
 * first global and that Escape requests quit.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class StartUpTests : SceneTest
{
    [Fact]
    public void HomeSceneStartsOneGlobalWithMusicMenuVersionAndLetterbox()
    {
        Host.SetScreen(1024, 768);
        Load("Home");
        HomeScene first = home;

        Assert.True(Global.ready);
        Assert.Same(first.global.GetComponent<RecordManager>(), Global.rm);
        Assert.True(Global.canRecord);
        Assert.Equal(typeof(Main).Assembly.GetName().Version.ToString(), first.main.VersionLabel.text);
        Assert.Same(first.menu.foregroundSprites[0], first.menu.foreground.sprite);
        Camera camera = Camera.main;
        // On a 1024x768 screen the camera keeps 0.75 of the height, leaving 0.125 bars above and
        // below.
        Assert.Equal(0.75f, camera.rect.height, 3);
        Assert.Equal(0.125f, camera.rect.y, 3);
        AudioSource musicSource = first.global.GetComponents<AudioSource>()[0];
        Assert.True(musicSource.isPlaying);
        Assert.Equal("theme", musicSource.clip.name);
        Assert.Equal(0.2f, musicSource.volume);

        Load("Home");
        // Unity's bool conversion is false for destroyed objects: the new scene's global and the
        // old main are gone, while the first global stays.
        Assert.True(first.global);
        Assert.False(home.global);
        Assert.False(first.main);
        Assert.Same(first.global.GetComponent<RecordManager>(), Global.rm);

        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void WithoutMicrophoneRecordingIsNotAllowedAndPortugueseGetsItsForeground()
    {
        Host.Microphone(false);
        Global.language = "pt";
        Load("Home");
        Assert.False(Global.canRecord);
        // Portuguese selects the second foreground sprite.
        Assert.Same(home.menu.foregroundSprites[1], home.menu.foreground.sprite);
    }
}
