/*
 * Runs one augmented-reality page through the host. The test builds a popup, the audio panel and
 * an animated entity, then checks the popup's texts, font sizes and tints on Open and Close, and
 * when a tap switches the entity's animation. Open and Close are called directly, while taps go
 * through Host.MouseButton followed by Step or Run, so the order of those calls decides which
 * frame each assertion sees.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ARExperienceTests : SceneTest
{
    [Fact]
    public void PopupFillsAndTintsThenCloseRestoresAndATapPlaysAnotherAnimation()
    {
        ARPopup popup = null;
        AREntity entity = null;
        AudioMaster am = null;
        Host.Build(() =>
        {
            MainCamera();
            popup = Add<ARPopup>("Popup");
            popup.panel = Make("Panel", popup.transform);
            popup.panel.SetActive(false);
            popup.disable = new[] { Make("Book") };
            popup.sound = MakeSound("close");
            popup.text = new Text[4];
            for (int i = 0; i < 4; i++) popup.text[i] = Add<Text>("Text" + i, popup.panel.transform);
            am = AudioMaster(null, null);
            am.transform.SetParent(Make("Canvas").transform);
            am.invert = true;
            // The expected tints after Open are red, red and white: the separate Image and the
            // audio panel's button turn red, while the Image added on the panel's own object stays
            // white.
            popup.paint = new[] { Add<Image>("Paint", popup.transform), am.button, am.gameObject.AddComponent<Image>() };

            entity = Add<AREntity>("Entity");
            entity.popup = popup.panel;
            entity.skeleton = Skeleton(entity.gameObject, 0.4f, "idle", "walk", "dance");
            entity.skeleton.startingAnimation = "idle";
            entity.skeleton.startingLoop = true;
            entity.platform = Add<MeshRenderer>("Platform");
            entity.boing = MakeSound("boing");
            entity.sounds = MakeSounds("steps", 2);
        });
        Host.Step();
        popup.Open();

        string[] en = Story.experience["en"];
        Assert.True(popup.panel.activeSelf);
        Assert.False(popup.disable[0].activeSelf);
        // Entry 3 of the English experience texts is skipped: the four slots get entries 0, 1, 2
        // and 4, sized 23, 14, 14 and 7.
        Assert.Equal(new[] { en[0], en[1], en[2], en[4] }, Array.ConvertAll(popup.text, t => t.text));
        Assert.Equal(new[] { 23, 14, 14, 7 }, Array.ConvertAll(popup.text, t => t.fontSize));
        Assert.Equal(new[] { Color.red, Color.red, Color.white }, Array.ConvertAll(popup.paint, i => i.color));

        // A press while the popup is open leaves the entity idle, even a full second later.
        Host.MouseButton(0, true);
        Host.Run(1f);
        Assert.Equal("idle", entity.skeleton.AnimationName);

        popup.Close();
        Assert.False(popup.panel.activeSelf);
        Assert.True(popup.disable[0].activeSelf);
        Assert.True(popup.sound.isPlaying);
        Assert.False(am.invert);
        Assert.Equal(new[] { Color.white, Color.white, Color.white }, Array.ConvertAll(popup.paint, i => i.color));

        // A press made right after Close still does nothing. Only a press after another second of
        // running starts one of entity.animations, lights the platform white and plays both
        // sounds.
        Host.MouseButton(0, true);
        Host.Step();
        Assert.Equal("idle", entity.skeleton.AnimationName);
        Host.Run(1f);
        Host.MouseButton(0, true);
        Host.Step();
        string played = entity.skeleton.AnimationName;
        Assert.Contains(played, entity.animations);
        Assert.Equal(Color.white, entity.platform.material.color);
        Assert.True(entity.boing.isPlaying);
        Assert.True(Source(entity.sounds).isPlaying);

        // The chosen animation is still running 1.1 s after the tap and is back to idle by 1.3 s,
        // when the platform takes the inactive colour.
        Host.Run(1.1f);
        Assert.Equal(played, entity.skeleton.AnimationName);
        Host.Run(0.2f);
        Assert.Equal("idle", entity.skeleton.AnimationName);
        Assert.Equal(entity.inactive, entity.platform.material.color);
    }
}
