/*
 * Builds the shoes page by hand: the player walks in from x=-5 to -2 and Hati from x=6 to 2. After
 * that, the coordinator co drives Hati's offer, the player's lines and the tappable jutti. Taps
 * arrive as OnMouseDown messages, and voices are checked through the clip last placed on the
 * Sounds' AudioSource. Player animations last 5 s and Hati's 2 s, which sets the waits used below.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class ShoesPageTests : SceneTest
{
    P9_Coordinator co;
    Character kid;
    SkeletonAnimation hati;

    /// <summary>
    /// The null-conditional lets the helper return null before any clip has been assigned.
    /// </summary>
    static string Last(Component c) { return Source(c).clip?.name; }

    void Build() => Host.Build(() =>
    {
        MainCamera();
        co = Add<P9_Coordinator>("Coordinator");
        co.player = Make("Player").transform;
        co.player.position = new Vector3(-5, -2);
        Skeleton(co.player.gameObject, 5f, "idle", "walk", "talk", "float");
        kid = co.player.gameObject.AddComponent<Character>();
        kid.actions = new[] { "idle", "talk", "float" };
        // This ParticleSystem child is what kid.effects[0] is expected to find.
        Make("Effect", co.player, typeof(ParticleSystem));
        WalkIn walk = co.player.gameObject.AddComponent<WalkIn>();
        walk.target = -2;
        walk.coord = co;
        hati = co.hati = Skeleton(Make("Hati"), 2f, "walk", "idle", "offer", "give", "wait", "happy");
        hati.transform.position = new Vector3(6, -2);
        walk = hati.gameObject.AddComponent<WalkIn>();
        walk.target = 2;
        walk.coord = co;
        ActorAnimation aa = hati.gameObject.AddComponent<ActorAnimation>();
        aa.actions = new[] { "offer", "give", "wait", "happy" };
        aa.enabled = false;
        co.hatiHey = MakeSound("hey");
        co.juttiSound = MakeSound("jutti");
        co.playerSounds = MakeSounds("voice", 4);
        co.jutti = Add<P9_Jutti>("Jutti");
        co.jutti.coord = co;
        co.jutti.enabled = false;
        co.plsc = Hint();
    });

    [Fact]
    public void WalkInsBringHatisOfferAndATapOnTheShoesFloatsMeeraUp()
    {
        Build();
        Host.Run(3.2f);
        Assert.Equal("voice2", Last(co.playerSounds));
        // A tap before the offer is ignored: the jutti script is still disabled, so no shoe sound
        // plays.
        co.jutti.SendMessage("OnMouseDown");
        Assert.False(co.juttiSound.isPlaying);

        Host.Run(1f);
        Assert.Equal("offer", hati.AnimationName);
        Assert.True(co.hatiHey.isPlaying);
        Assert.True(co.jutti.enabled);
        Assert.Equal("talk", kid.GetComponent<SkeletonAnimation>().AnimationName);
        // Facing is read from the y Euler angle: 180 while the player talks to Hati, back to 0
        // once the shoes are given.
        Assert.Equal(180f, co.player.rotation.eulerAngles.y, 1);

        co.jutti.SendMessage("OnMouseDown");
        Assert.True(co.juttiSound.isPlaying);
        Assert.Equal("voice3", Last(co.playerSounds));
        Assert.False(co.jutti.enabled);
        Assert.Equal("give", hati.AnimationName);
        Assert.Equal("float", kid.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.Equal(0f, co.player.rotation.eulerAngles.y, 1);
        Assert.True(kid.effects[0].isPlaying);

        Host.Run(2.5f);
        Assert.Equal("happy", hati.AnimationName);
        // Floating lifts the player from y=-2 to between 0.85 and 1 within 2.5 s.
        Assert.InRange(co.player.position.y, 0.85f, 1f);
        Assert.True(co.plsc.glowImage.color.a > 0f);
    }

    [Fact]
    public void AnActorActedOnBeforeItsStartAdvancesItsSequenceOncePerCompletion()
    {
        ActorAnimation aa = null;
        Host.Build(() =>
        {
            aa = Add<ActorAnimation>("Hati");
            aa.actions = new[] { "offer", "give", "wait", "happy" };
            Skeleton(aa.gameObject, 1f, aa.actions);
        });
        // Act(0) comes before the first frame, so before Start. With one-second animations, 1.05 s
        // covers one completion of give, so the expected wait (index 2) shows a single step; happy
        // would mean an extra advance.
        aa.Act(0);
        Host.Step();
        aa.Act(new[] { 1, 2, 3 });
        Host.Run(1.05f);
        Assert.Equal("wait", aa.GetComponent<SkeletonAnimation>().AnimationName);
    }

    [Fact]
    public void RajeshSaysHisOwnLines()
    {
        Global.character = 0;
        Build();
        Host.Run(4.2f);
        // Character 0 hears voices 0 and 1, where the default character heard 2 and 3; 4.2 s
        // matches the first test's 3.2 s plus 1 s.
        Assert.Equal("voice0", Last(co.playerSounds));
        co.jutti.SendMessage("OnMouseDown");
        Assert.Equal("voice1", Last(co.playerSounds));
    }
}
