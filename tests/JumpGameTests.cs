/*
 * Builds a JumpingWalker run around a player with a Rigidbody2D, a PlataPlayer that starts
 * disabled, and a PickAnimation that chains into a WalkIn, then drives it with taps, simulated
 * clicks and messages sent to PlataArea and PlataPickup objects. The long test follows one run
 * from start to end: the walk-in, one tap to get ready, a second tap to jump, a landing that
 * allows another jump, an obstacle that stops horizontal motion, and the finish that ends jumping
 * and lights the hint, while PlataCamera clamps its x position. The second test checks that
 * character 0 uses the raj animation set.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class JumpGameTests : SceneTest
{
    JumpingWalker game;
    SkeletonAnimation skan;
    Rigidbody2D rb;

    void Build()
    {
        game = Add<JumpingWalker>("Game");
        GameObject p = game.player = Make("Player", null, typeof(Rigidbody2D), typeof(Collider2D), typeof(PlataPlayer));
        skan = Skeleton(p, 1f, "idle", "walk_raj", "jump_raj", "glow_raj", "walk_meera", "jump_meera", "glow_meera");
        rb = p.GetComponent<Rigidbody2D>();
        p.GetComponent<PlataPlayer>().coord = game;
        // PlataPlayer reports to the game but starts disabled, so the walk-in chain runs before
        // any jumping.
        p.GetComponent<PlataPlayer>().enabled = false;
        WalkIn walk = p.AddComponent<WalkIn>();
        // A distance of 2 at speed 4 takes about half a second, so by 1.05 s the skeleton is
        // expected to be back to idle.
        walk.target = 2;
        walk.speed = 4;
        walk.enabled = false;
        p.AddComponent<PickAnimation>().then = new ChainableScript[] { walk };
        game.jump = MakeSound("jump");
        game.notes = MakeSounds("note", 3);
        game.plsc = Hint();
    }

    PlataArea Area(string tag)
    {
        PlataArea area = Make(tag, null, typeof(Collider2D)).AddComponent<PlataArea>();
        area.gameObject.tag = tag;
        area.coord = game;
        return area;
    }

    void Tap() { game.player.SendMessage("OnMouseDown"); }
    void Click() { Host.MouseButton(0, true); Host.Step(); }
    /// <summary>
    /// Fakes a collision message whose otherCollider is the area's own collider, so the handler
    /// sees the area as its own side of the contact.
    /// </summary>
    static void Hit(PlataArea a, string how = "OnCollisionEnter2D") { a.SendMessage(how, new Collision2D { otherCollider = a.GetComponent<Collider2D>() }); }

    [Fact]
    public void TapsReadyAndJumpLandingsPickupsObstaclesAndFinishDriveTheRunWhileTheCameraFollows()
    {
        PlataArea floor = null, block = null, finish = null;
        PlataPickup pickup = null;
        PlataCamera cam = null;
        Host.Build(() =>
        {
            Build();
            floor = Area("Floor");
            block = Area("Obstacle");
            finish = Area("Finish");
            pickup = Area("Pickup").gameObject.AddComponent<PlataPickup>();
            pickup.transform.position = Vector3.up;
            pickup.wobble = 0.5f;
            pickup.glow = Add<SpriteRenderer>("Glow", pickup.transform);
            cam = Make("Camera", null, typeof(Camera)).AddComponent<PlataCamera>();
            cam.target = game.player.transform;
            cam.leftLimit = 3;
            cam.rightLimit = 20;
            cam.area = floor.gameObject.AddComponent<SpriteRenderer>();
            cam.area.bounds = new Bounds(new Vector3(15, 0), new Vector3(30, 1));
        });
        // At 0.05 s the walk animation has started; at 1.05 s the walk is over and the camera sits
        // at its left limit of 3.
        Host.Run(0.05f);
        Assert.Equal("walk_meera", skan.AnimationName);
        Host.Run(1f);
        Assert.Equal("idle", skan.AnimationName);
        Assert.Equal(3f, cam.transform.position.x);
        // A wobble of 0.5 around y 1 keeps the pickup between 0.5 and 1.5, and the glow alpha is
        // twice its distance from 1: at y 1.25 the alpha is 0.5.
        float y = pickup.transform.position.y;
        Assert.InRange(y, 0.5f, 1.5f);
        Assert.Equal(Mathf.Abs(y - 1) * 2, pickup.glow.color.a, 3);

        // The first tap only readies the player with the glow animation; the second tap jumps with
        // velocity (0, 5) and plays the jump sound.
        Tap();
        Assert.Equal("glow_meera", skan.AnimationName);
        Tap();
        Assert.Equal("jump_meera", skan.AnimationName);
        Assert.Equal(new Vector2(0, 5), rb.velocity);
        Assert.True(game.jump.isPlaying);
        Host.Step();
        Assert.Equal(2f, rb.velocity.x);
        // Velocity is zeroed so the click is tested alone: a click in mid-air leaves the vertical
        // speed at 0, so there is no second jump before landing.
        rb.velocity = Vector2.zero;
        Click();
        Assert.Equal(0f, rb.velocity.y);

        pickup.SendMessage("OnTriggerEnter2D", game.player.GetComponent<Collider2D>());
        Assert.False(pickup.gameObject.activeSelf);
        Assert.True(Source(game.notes).isPlaying);
        // Landing on the floor brings back the walk, and the next click jumps again with the
        // vertical speed checked to four decimals.
        Hit(floor);
        Assert.Equal("walk_meera", skan.AnimationName);
        Click();
        Assert.Equal(5.001f, rb.velocity.y, 4);

        // While the player touches the obstacle the horizontal speed stays 0; after the exit
        // message it comes back.
        Hit(block);
        rb.velocity = Vector2.zero;
        Host.Step();
        Assert.Equal(0f, rb.velocity.x);
        Hit(block, "OnCollisionExit2D");
        Host.Step();
        Assert.Equal(1.501f, rb.velocity.x, 4);

        // Once the finish is reached the hint glows, and a click after landing leaves the velocity
        // at zero, so jumping has ended.
        finish.SendMessage("OnTriggerEnter2D", game.player.GetComponent<Collider2D>());
        Assert.True(game.plsc.glowImage.color.a > 0f);
        rb.velocity = Vector2.zero;
        Hit(floor);
        Click();
        Assert.Equal(Vector2.zero, rb.velocity);

        // Each pair gives the player's x and the camera x expected one step later: 8 is followed
        // to 8, at 29 the camera keeps 8, and 25 is clamped to the right limit of 20.
        foreach ((float x, float seen) in new[] { (8f, 8f), (29f, 8f), (25f, 20f) })
        {
            game.player.transform.position = new Vector3(x, 0);
            Host.Step();
            Assert.Equal(seen, cam.transform.position.x);
        }
    }

    [Fact]
    public void RajeshRunsWithHisOwnAnimations()
    {
        // Character 0 selects the raj variants of glow and jump.
        Global.character = 0;
        Host.Build(Build);
        Host.Run(1f);
        Tap();
        Assert.Equal("glow_raj", skan.AnimationName);
        Tap();
        Assert.Equal("jump_raj", skan.AnimationName);
    }
}
