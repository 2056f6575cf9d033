/*
 * Drives the Home start page as a user would: character, language, dialog setting and recording
 * slot, then Play. Play creates the recording folder under PERSISTENT_DATA_PATH and loads Page1.
 * Folders are named by slot index followed by the entered name, and an existing folder fills its
 * slot when the page opens. Every test starts from an empty temporary data path set by the base
 * class.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class StorySetupTests : SceneTest
{
    [Fact]
    public void ChoicesOnTheStartPageThenPlayCreatesTheRecordingAndLoadsPage1()
    {
        Load("Home");
        StartPage sp = home.startPage;
        home.characters[0].SendMessage("OnMouseDown");
        Assert.True(sp.container.activeSelf);
        Assert.False(home.menu.gameObject.activeSelf);
        Assert.Equal(0, Global.character);
        Assert.Equal(1f, sp.character[0].color.a);
        // The chosen character's portrait is fully opaque and the other hidden.
        Assert.Equal(0f, sp.character[1].color.a);

        home.languages[0].onClick.Invoke();
        Assert.Equal("pt", Global.language);
        Assert.Equal("Personagem", sp.label[0].text);
        Assert.Equal("Narrador", sp.narration[0].text.text);
        Assert.Equal("Criar Gravação", sp.narration[2].placeholder.text);
        home.languages[1].onClick.Invoke();
        Assert.Equal("Character", sp.label[0].text);

        sp.dialog.image.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.False(Global.dialog);
        Assert.False(sp.narrationGroup.activeSelf);
        // The argument -2 is passed as it stands; the only expectation is that dialog comes back
        // on.
        sp.SetDialog(-2);
        Assert.True(Global.dialog);

        home.narrations[2].OnPointerClick(new PointerEventData());
        Assert.True(Global.record);
        Assert.Equal(2, Global.currentRecord);
        // A recording slot without a name keeps the start panel hidden until ChangeText receives
        // one.
        Assert.False(sp.startPanel.activeSelf);
        home.recordNames[2].text = "Story";
        sp.ChangeText(home.recordNames[2]);
        Assert.True(sp.startPanel.activeSelf);

        home.play.onClick.Invoke();
        // The folder joins slot index 2 and the name, giving 2Story.
        Assert.True(Directory.Exists(Path.Combine(dataPath, "record", "2Story")));
        Assert.True(home.preloader.enable[0].activeSelf);
        Assert.NotEqual(0f, home.preloader.enable[0].transform.rotation.z);
        // Until the next frame the preloader spins and the menu music stops, while the music and
        // dialog settings stay on.
        Assert.False(home.global.GetComponents<AudioSource>()[0].isPlaying);
        Assert.True(Global.music);
        Assert.True(Global.dialog);

        // The scene switch only lands after one more frame.
        Host.Step();
        Assert.Equal("Page1", SceneManager.GetActiveScene().name);
        Assert.True(page1.page);
        Assert.True(Global.record);
    }

    [Fact]
    public void ANewRecordingIsNamedByItsSlot()
    {
        Load("Home");
        home.characters[1].SendMessage("OnMouseDown");
        home.startPage.SetNarration(3);
        home.recordNames[3].text = "Trip";
        home.play.onClick.Invoke();
        Assert.True(Directory.Exists(Path.Combine(dataPath, "record", "3Trip")));
    }

    [Fact]
    public void ARecordingIsShownByItsFolderAndDeletedAfterConfirmation()
    {
        Directory.CreateDirectory(Path.Combine(dataPath, "record", "1Trip"));
        Load("Home");
        StartPage sp = home.startPage;
        home.characters[1].SendMessage("OnMouseDown");
        Assert.Equal("Trip", home.recordNames[1].text);
        // A slot taken by a folder shows its name read-only, and only slots with folders get an
        // active delete button.
        Assert.False(home.recordNames[1].enabled);
        Assert.True(home.deletes[1].interactable);
        Assert.False(home.deletes[2].interactable);

        // A slot that already has a name shows the start panel straight away.
        home.narrations[1].OnPointerClick(new PointerEventData());
        Assert.True(sp.startPanel.activeSelf);
        home.deletes[1].onClick.Invoke();
        Assert.True(sp.confirm.activeSelf);
        home.yes.onClick.Invoke();
        Assert.False(sp.confirm.activeSelf);
        // Confirming removes the folder, leaves recording mode and reopens the slot for a new
        // name.
        Assert.False(Directory.Exists(Path.Combine(dataPath, "record", "1Trip")));
        Assert.False(Global.record);
        Assert.Equal(-1, Global.currentRecord);
        Assert.Equal("", home.recordNames[1].text);
        Assert.True(home.recordNames[1].enabled);
    }
}
