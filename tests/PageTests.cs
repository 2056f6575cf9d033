/*
 * Loads real scenes through Load, with Home first, and checks Page1. The first test covers the
 * character's first page text passed through Global.checkText with 5 lines, a font size that holds
 * after a screen resize, the narration clip, the fade timing, the navigation buttons and Escape.
 * The other tests check that narration stays silent with dialog off or in record mode, and that
 * Continue switches between the first half and the whole text, using a temporary story entry that
 * finally restores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class PageTests : SceneTest
{
    void OpenPage1(int character)
    {
        // The character is set before Page1 loads, so the page picks that character's story and
        // narration.
        Load("Home");
        Global.character = character;
        Load("Page1");
    }

    [Fact]
    public void Page1ShowsTheCharactersTextFadingInWithItsNarrationAndNavigates()
    {
        OpenPage1(0);
        Assert.Same(page1.page, Global.page);
        Assert.Equal(Global.checkText(Story.getStory("rajesh", "en", 0), 5), page1.text.text);
        Assert.Equal(23, page1.text.fontSize);
        AudioSource narration = Source(page1.page);
        Assert.True(narration.isPlaying);
        Assert.Equal("page0-en-rajesh", narration.clip.name);
        Host.SetScreen(1280, 1440);
        Host.Step();
        Assert.Equal(23, page1.text.fontSize);

        // One second in, the text is about half faded in while the next button is fully opaque; by
        // three seconds the text is opaque and the next button has partly faded.
        Host.Run(1f);
        Assert.InRange(page1.text.color.a, 0.4f, 0.6f);
        Assert.Equal(1f, page1.next.image.color.a);
        Host.Run(2f);
        Assert.True(page1.text.color.a >= 1f);
        Assert.InRange(page1.next.image.color.a, 0.5f, 0.99f);

        // Prev on the first page keeps Page1 active, while next moves to Page2.
        page1.prev.onClick.Invoke();
        Host.Step();
        Assert.Equal("Page1", SceneManager.GetActiveScene().name);
        page1.next.onClick.Invoke();
        Host.Step();
        Assert.Equal("Page2", SceneManager.GetActiveScene().name);

        // Escape pressed before Page1 loads is expected to make the host request a quit.
        Host.PressKey(KeyCode.Escape);
        Load("Page1");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void NarrationStaysSilentWithDialogOffOrInRecordMode()
    {
        Global.dialog = false;
        OpenPage1(1);
        Assert.False(Source(page1.page).isPlaying);
        Assert.Equal(Global.checkText(Story.getStory("meera", "en", 0), 5), page1.text.text);

        Global.dialog = true;
        Global.record = true;
        Load("Page1");
        AudioSource narration = Source(page1.page);
        // In record mode the narration either does not play or is muted.
        Assert.True(!narration.isPlaying || narration.mute);
    }

    [Fact]
    public void ContinueMovesBetweenThePaddedFirstHalfAndTheWholeText()
    {
        string[] pages = Story.content["meera"]["en"];
        string kept = pages[0];
        // Temporary page text with a "..." break; finally puts the stored text back so later tests
        // see the real story.
        pages[0] = "First half...\nsecond half";
        try
        {
            Load("Home");
            Host.Build(() =>
            {
                page1 = PageScene.Build(0, "");
                page1.teller.showHalves = true;
                page1.teller.forceLines = 4;
            });
            Host.Step();
            Assert.Equal(Global.checkText("First half...", 4), page1.text.text);
            // Continue alternates from the first half to the whole text and then back to the first
            // half.
            page1.teller.Continue();
            Assert.Equal(Global.checkText(pages[0], 4), page1.text.text);
            page1.teller.Continue();
            Assert.Equal(Global.checkText("First half...", 4), page1.text.text);
        }
        finally
        {
            pages[0] = kept;
        }
    }
}
