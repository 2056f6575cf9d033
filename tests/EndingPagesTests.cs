/*
 * Checks the closing pages. Page 11 plays the chosen kid's part once with the matching narration,
 * and the end page starts its skeletons six seconds in with the skin for the language. The sign
 * shows the language's sprite. Build places all three coordinators in one scene, so one run of
 * simulated time checks them together. The second test sets Global.character and Global.language
 * before Build, so the coordinators see those values when they start.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class EndingPagesTests : SceneTest
{
    P11_Coordinator p11;
    TheEnd_Coordinator end;
    EndCoordinator sign;

    /// <summary>
    /// Makes a 20-second skeleton that starts on "play", so the end page can be checked to offset
    /// an animation that is already running.
    /// </summary>
    static SkeletonAnimation Playing(string name)
    {
        SkeletonAnimation skan = Skeleton(Make(name), 20f, "play");
        skan.startingAnimation = "play";
        return skan;
    }


    void Build() => Host.Build(() =>
    {
        p11 = Add<P11_Coordinator>("Page11");
        p11.skan = Skeleton(Make("Kid"), 6f, "page11_raj", "page11_meera");
        p11.playerSounds = MakeSounds("p11-", 2);
        end = Add<TheEnd_Coordinator>("TheEnd");
        end.photosSkan = Playing("Photos");
        end.hatiSkan = Playing("Hati");
        end.playerSounds = MakeSounds("end", 1);
        sign = Add<EndCoordinator>("Sign");
        sign.langEnd = Sprites(2);
        sign.target = Add<SpriteRenderer>("Board");
    });

    [Fact]
    public void Page11PlaysMeerasPartThenClearsAndTheEndStartsInEnglishOffsetWithTheSource()
    {
        Build();
        Host.Run(0.1f);
        Assert.Equal("page11_meera", p11.skan.AnimationName);
        // Page 11's part does not loop, so it ends once and leaves the skeleton empty.
        Assert.False(p11.skan.state.GetCurrent(0).Loop);
        Assert.True(Source(p11.playerSounds).isPlaying);
        Assert.Equal("p11-1", Source(p11.playerSounds).clip.name);

        Assert.Equal("English", end.photosSkan.skeleton.Skin);
        Assert.Equal(6f, end.photosSkan.state.GetCurrent(0).AnimationStart);
        Assert.Equal(6f, end.hatiSkan.state.GetCurrent(0).AnimationStart);
        Assert.Same(sign.langEnd[0], sign.target.sprite);
        Assert.False(Source(end.playerSounds).isPlaying);
        // The end page's sound is still silent after 0.1 s but playing after 1.1 s, so it starts
        // after a delay.
        Host.Run(1f);
        Assert.True(Source(end.playerSounds).isPlaying);

        // At 2.9 s Meera's part is still running; by 3.2 s the skeleton has no current animation.
        Host.Run(2.8f);
        Assert.Equal("page11_meera", p11.skan.AnimationName);
        Host.Run(0.3f);
        Assert.Null(p11.skan.AnimationName);
    }

    [Fact]
    public void RajeshGetsHisPartAndPortugueseItsSkinAndSprite()
    {
        // Character 0 selects Rajesh's part and clip "p11-0", while Portuguese selects the
        // Portuguese skin and the second sign sprite.
        Global.character = 0;
        Global.language = "pt";
        Build();
        Host.Run(0.1f);
        Assert.Equal("page11_raj", p11.skan.AnimationName);
        Assert.Equal("p11-0", Source(p11.playerSounds).clip.name);
        Assert.Equal("Portuguese", end.photosSkan.skeleton.Skin);
        Assert.Same(sign.langEnd[1], sign.target.sprite);
    }
}
