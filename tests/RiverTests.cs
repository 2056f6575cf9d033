/*
 * Builds the river page by hand and checks its timeline. Two chained walk-ins carry the player to
 * x=1 and then x=2 before its Character runs, while a third walks the snake from x=7 to x=4 before
 * its own script takes over. Taps reach the snake as OnMouseDown messages. The coordinator hc
 * holds every object the assertions read back. Each test starts from the base constructor's reset,
 * so Global.character is 1 unless a test changes it.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class RiverTests : SceneTest
{
    HatiCoordinator hc;
    SkeletonAnimation skan;
    Text text;

    void Build()
    {
        MainCamera();
        MakeGlobal();
        hc = Add<HatiCoordinator>("Coordinator");
        GameObject player = Make("Player");
        // Every animation lasts one second, and skan is kept so the player's current animation can
        // be read later.
        skan = Skeleton(player, 1f, "walk", "idle", "surprised");
        WalkIn in1 = player.AddComponent<WalkIn>();
        WalkIn2 in2 = player.AddComponent<WalkIn2>();
        hc.player = player.AddComponent<Character>();
        hc.player.actions = new[] { "idle", "surprised" };
        hc.player.enabled = false;
        in1.target = 1;
        in1.coord = hc;
        in1.then = new ChainableScript[] { in2 };
        in2.target = 2;
        in2.coord = hc;
        in2.then = new ChainableScript[] { hc.player };
        // The second walk-in, the player's Character and the snake script start disabled; the
        // tests expect each link of the then chains to switch the next one on.
        in2.enabled = false;

        GameObject snake = Make("Snake");
        snake.transform.position = new Vector3(7, 0);
        Skeleton(snake, 1f, "walk", "idle", "glow");
        WalkIn in3 = snake.AddComponent<WalkIn>();
        hc.snake = snake.AddComponent<P6_Snake>();
        in3.target = 4;
        in3.coord = hc;
        in3.then = new ChainableScript[] { hc.snake };
        hc.snake.coord = hc;
        hc.snake.enabled = false;

        hc.hati = Skeleton(Make("Hati"), 1f, "idle");
        hc.hati.gameObject.SetActive(false);
        text = Add<Text>("Text");
        hc.teller = text.gameObject.AddComponent<Storytelling>();
        hc.teller.page = 5;
        hc.teller.showHalves = true;
        hc.asrc = MakeSound("splash");
        hc.sounds = MakeSounds("voice", 2);
        hc.plsc = Hint();
    }

    void Tap() { hc.snake.SendMessage("OnMouseDown"); }

    [Fact]
    public void WalkersArriveThenTheTappedSnakeGivesWayToHatiWithTextVoiceAndHint()
    {
        // Story.content is shared static data, so page 5 is swapped for a known two-line text and
        // restored in the finally block; without the restore, later tests would read the altered
        // page.
        string[] pages = Story.content["meera"]["en"];
        string kept = pages[5];
        pages[5] = "In the water...\nHati!";
        try
        {
            Host.Build(Build);
            // With showHalves set, only the first line of the page shows while the player is still
            // walking.
            Host.Run(0.5f);
            Assert.Equal("walk", skan.AnimationName);
            Assert.Equal("In the water...", text.text);
            // By 2 s in total both walk-ins have finished: the player stands within 0.1 of target
            // 2, idles, and its Character is enabled.
            Host.Run(1.5f);
            Assert.InRange(hc.player.transform.position.x, 1.9f, 2f);
            Assert.Equal("idle", skan.AnimationName);
            Assert.True(hc.player.enabled);
            Tap();
            Assert.True(hc.snake.gameObject.activeSelf);

            // After 1.2 s more the snake has stopped at its target of 4 and glows, so the second
            // tap makes it give way to Hati.
            Host.Run(1.2f);
            Assert.InRange(hc.snake.transform.position.x, 4f, 4.1f);
            Assert.Equal("glow", hc.snake.GetComponent<SkeletonAnimation>().AnimationName);
            Tap();
            Assert.False(hc.snake.gameObject.activeSelf);
            Assert.True(hc.hati.gameObject.activeSelf);
            // The full page now shows, and voice1 is the clip chosen for the default character 1.
            Assert.Equal(pages[5], text.text);
            Assert.True(hc.asrc.isPlaying);
            Assert.Equal("voice1", Source(hc.sounds).clip.name);
            Assert.True(hc.plsc.glowImage.color.a > 0f);
            Host.Run(2.1f);
            Assert.Equal("surprised", skan.AnimationName);
        }
        finally
        {
            pages[5] = kept;
        }
    }

    [Fact]
    public void RajeshGetsHisOwnVoice()
    {
        // Character 0 should pick voice0 from the same two-clip Sounds.
        Global.character = 0;
        Host.Build(Build);
        Host.Run(3.2f);
        Tap();
        Assert.Equal("voice0", Source(hc.sounds).clip.name);

        WalkIn2 walker = hc.player.GetComponent<WalkIn2>();
        float x = hc.player.transform.position.x;
        // Restarting the second walk-in with target 0 from about x=2 should move the player left
        // by a small step in one frame.
        walker.target = 0;
        walker.Start();
        Host.Step();
        Assert.InRange(hc.player.transform.position.x, x - 0.05f, x - 0.01f);
    }
}
