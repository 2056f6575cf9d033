/*
 * Opens the settings dialog on Page1 and checks that each toggle flips both its sprite (index 0
 * on, 1 off) and the matching audio. It also checks that choosing language 0 switches to
 * Portuguese and redraws the page text. Home is loaded first so the music AudioSource on the
 * global object exists and carries into Page1.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class SettingsTests : SceneTest
{
    [Fact]
    public void SettingsShowAndToggleNarrationMusicAndLanguage()
    {
        Load("Home");
        AudioSource music = home.global.GetComponents<AudioSource>()[0];
        Load("Page1");
        SettingsDialog sd = page1.settings;
        AudioSource narration = Source(page1.page);

        sd.Open();
        Assert.True(sd.panel.activeSelf);
        Assert.Same(sd.dialog[0], sd.imgDial.sprite);
        Assert.Same(sd.music[0], sd.imgMusi.sprite);
        Assert.NotEqual(sd.langs[0].color, sd.langs[1].color);

        sd.ToggleDialog();
        Assert.False(narration.isPlaying);
        Assert.Same(sd.dialog[1], sd.imgDial.sprite);
        sd.ToggleDialog();
        Assert.True(narration.isPlaying);

        Assert.True(music.isPlaying);
        sd.ToggleMusic();
        Assert.False(music.isPlaying);
        Assert.Same(sd.music[1], sd.imgMusi.sprite);
        sd.ToggleMusic();
        Assert.True(music.isPlaying);

        sd.SetLanguage(0);
        Assert.Equal("pt", Global.language);
        // The expected text is Portuguese page 0 padded to five lines.
        Assert.Equal(Global.checkText(Story.getStory("meera", "pt", 0), 5), page1.text.text);
        Assert.Equal(sd.langs[1].color, new Color(237f / 255f, 176f / 255f, 111f / 255f));
    }
}
