/*
 * Sets up a P8_Coordinator scene with a player skeleton that walks in, a CharacterInteraction that
 * starts disabled, a Kalya skeleton with idle and play animations, and four sounds, then taps the
 * player by sending OnMouseDown. The tests check that a tap during the walk is ignored and that a
 * tap after it plays the pungi animation, particles and sound. About two seconds later the hiss,
 * the hint glow and the answering animations and voice follow in order. The voice depends on
 * Global.character: the default run expects meera and character 0 expects rajesh.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class KalyaTests : SceneTest
{
    P8_Coordinator p8;
    SkeletonAnimation skan;

    void Build()
    {
        MainCamera();
        p8 = Add<P8_Coordinator>("Coordinator");
        p8.player = Make("Player").transform;
        skan = Skeleton(p8.player.gameObject, 1f, "idle", "walk", "pungi", "happy", "sad");
        Character ch = p8.player.gameObject.AddComponent<Character>();
        ch.actions = new[] { "idle", "pungi", "happy", "sad" };
        Add<ParticleSystem>("Notes", p8.player);
        WalkIn walk = p8.player.gameObject.AddComponent<WalkIn>();
        walk.target = 2;
        walk.coord = p8;
        CharacterInteraction ci = p8.player.gameObject.AddComponent<CharacterInteraction>();
        ci.coord = p8;
        // Disabled at build time; the test expects the end of the walk to enable it and to disable
        // Character.
        ci.enabled = false;
        p8.khalia = Skeleton(Make("Kalya"), 1f, "idle", "play");
        p8.khalia.startingAnimation = "idle";
        p8.khalia.startingLoop = true;
        p8.khalia.gameObject.AddComponent<ActorAnimation>().actions = new[] { "idle", "play" };
        p8.snakeSounds = MakeSound("hiss");
        p8.rajeshSound = MakeSound("rajesh");
        p8.meeraSound = MakeSound("meera");
        p8.pungiSound = MakeSound("pungi");
        p8.plsc = Hint();
    }

    void Tap() { p8.player.SendMessage("OnMouseDown"); }

    [Fact]
    public void AfterTheWalkATapPlaysThePungiAndTwoSecondsLaterKalyaAndTheCharacterAnswer()
    {
        Host.Build(Build);
        Host.Run(1f);
        Assert.Equal("walk", skan.AnimationName);
        // A tap during the walk does nothing, so the pungi sound stays silent.
        Tap();
        Assert.False(p8.pungiSound.isPlaying);
        Host.Run(1f);
        Assert.Equal("idle", skan.AnimationName);
        Assert.True(p8.player.GetComponent<CharacterInteraction>().enabled);
        Assert.False(p8.player.GetComponent<Character>().enabled);

        Tap();
        Assert.Equal("pungi", skan.AnimationName);
        Assert.True(p8.player.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(p8.pungiSound.isPlaying);
        // The hiss starts between 1.9 and 2.05 s after the tap, at the same point where the note
        // particles stop and the hint glows.
        Host.Run(1.9f);
        Assert.False(p8.snakeSounds.isPlaying);
        Host.Run(0.15f);
        Assert.True(p8.snakeSounds.isPlaying);
        Assert.False(p8.player.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(p8.plsc.glowImage.color.a > 0f);
        // The character reacts happy first, then sad one second later, while Kalya plays and the
        // meera voice sounds.
        Host.Run(0.3f);
        Assert.Equal("happy", skan.AnimationName);
        Host.Run(1f);
        Assert.Equal("sad", skan.AnimationName);
        Assert.Equal("play", p8.khalia.AnimationName);
        Assert.True(p8.meeraSound.isPlaying);
        Assert.False(p8.rajeshSound.isPlaying);
    }

    [Fact]
    public void RajeshGetsHisOwnVoice()
    {
        Global.character = 0;
        Host.Build(Build);
        // 2.5 s lets the walk finish, and 3.1 s covers the two-second hiss delay and the reaction
        // chain before the voice plays.
        Host.Run(2.5f);
        Tap();
        Host.Run(3.1f);
        Assert.True(p8.rajeshSound.isPlaying);
    }
}
