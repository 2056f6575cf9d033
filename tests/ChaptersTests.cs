/*
 * Checks the chapter menu: it shows six chapter slots per menu page, picks the menu page holding
 * the current chapter and loads a chosen chapter's scene. Open pauses the game, hides the objects
 * in disable and fills the slots. The Next and Prev buttons call SetPage(1) and SetPage(0), and
 * OpenChapter enables the preloader and starts a load that only finishes on the following Step.
 * ChapterSelection.SwitchTo loads a scene by name the same way.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ChaptersTests : SceneTest
{
    [Fact]
    public void OpenShowsTheCurrentPagesMenuAndAChapterLoadsItsPage()
    {
        ChapterChooser cc = null;
        AudioMaster am = null;
        Host.Build(() =>
        {
            am = AudioMaster(Music(), null);
            cc = Make("Chapters", null, typeof(Sound)).AddComponent<ChapterChooser>();
            cc.pl = Preloader(am);
            cc.background = Make("Background");
            cc.panel = Make("Panel", cc.transform);
            cc.panel.SetActive(false);
            cc.disable = new[] { am.gameObject };
            cc.next = Button("Next", cc.panel.transform, () => cc.SetPage(1)).gameObject;
            cc.prev = Button("Prev", cc.panel.transform, () => cc.SetPage(0)).gameObject;
            cc.imgChapter = new Image[6];
            cc.selection = new Image[6];
            for (int i = 0; i < 6; i++)
            {
                cc.imgChapter[i] = Add<Image>("Chapter" + i, cc.panel.transform);
                cc.selection[i] = Add<Image>("Selected", cc.imgChapter[i].transform);
            }
            // There are 11 chapter sprites, so menu page 0 shows chapters 0 to 5 and menu page 1
            // shows chapters 6 to 10, with its sixth slot hidden.
            cc.chapters = Sprites(11);
            cc.imgNumbers = Add<Image>("Numbers", cc.panel.transform);
            cc.numbers = Sprites(2);
            cc.label = Add<Text>("Label", cc.panel.transform);
        });
        Host.Step();

        // Open(7) lands on menu page 1: slot 0 shows chapters[6] and slot 1 (7 − 6) is marked as
        // selected. The "Augmented Reality" label shows only on this menu page.
        cc.Open(7);
        Assert.True(cc.panel.activeSelf && cc.background.activeSelf && Global.pause);
        Assert.False(am.gameObject.activeSelf);
        Assert.True(cc.prev.activeSelf && !cc.next.activeSelf);
        Assert.Equal(new[] { false, true, false, false, false, false }, Array.ConvertAll(cc.selection, s => s.gameObject.activeSelf));
        Assert.Same(cc.chapters[6], cc.imgChapter[0].sprite);
        Assert.False(cc.imgChapter[5].gameObject.activeSelf);
        Assert.Same(cc.numbers[1], cc.imgNumbers.sprite);
        Assert.Equal("Augmented Reality", cc.label.text);
        Assert.True(cc.label.gameObject.activeSelf);

        cc.prev.GetComponent<Button>().onClick.Invoke();
        Assert.True(cc.next.activeSelf && !cc.label.gameObject.activeSelf);
        Assert.Same(cc.chapters[5], cc.imgChapter[5].sprite);
        Assert.Same(cc.numbers[0], cc.imgNumbers.sprite);
        // No slot is marked on menu page 0, because chapter 7 is not among its chapters.
        Assert.DoesNotContain(cc.selection, s => s.gameObject.activeSelf);
        cc.next.GetComponent<Button>().onClick.Invoke();

        // After going back to menu page 1, slot 2 stands for chapter 6 + 2, so the scene expected
        // after the next Step is Page8.
        cc.OpenChapter(2);
        Assert.False(Global.pause);
        Assert.True(cc.pl.enable[0].activeSelf);
        Host.Step();
        Assert.Equal("Page8", SceneManager.GetActiveScene().name);

        ChapterSelection selection = null;
        Host.Build(() => selection = Add<ChapterSelection>("Selection"));
        selection.SwitchTo("Page3");
        Host.Step();
        Assert.Equal("Page3", SceneManager.GetActiveScene().name);
    }
}
