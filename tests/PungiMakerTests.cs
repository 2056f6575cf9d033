/*
 * Builds a PungiMaker with three pieces plus a bucket piece, hidden parts and a hidden pungi
 * sprite, and a player whose CopyCharacter chains into a CharacterAnimation. A piece is collected
 * by a tap, except piece 1, which has to be dragged to a hidden target, and the bucket responds
 * only once all three are in. Then the pungi appears and the player copies the Meera model
 * registered through MakeGlobal, plays and turns happy. Finally the pungi hides, the voice plays
 * and the hint glows.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class PungiMakerTests : SceneTest
{
    [Fact]
    public void CollectedPiecesAssembleThePungiThenTheCopyPlaysAndTheHintGlows()
    {
        PungiMaker pm = null;
        var pieces = new PungiMaker_Piece[4];
        SkeletonAnimation meera = null;
        Host.Build(() =>
        {
            MainCamera();
            GameObject models = Make("Models");
            models.SetActive(false);
            meera = Skeleton(Make("Meera", models.transform), 1f, "idle", "play", "happy");
            // Meera sits under the inactive Models object and is registered here; the later
            // Assert.Same checks that the player took its skeleton data.
            MakeGlobal(null, meera.gameObject);
            pm = Add<PungiMaker>("PungiMaker");
            pm.effect = Add<ParticleSystem>("Effect");
            pm.effects = MakeSounds("effects", 2);
            pm.meeraSound = MakeSound("meera");
            pm.plsc = Hint();
            (pm.pungi = Make("Pungi", null, typeof(SpriteRenderer))).GetComponent<SpriteRenderer>().enabled = false;
            pm.part = new GameObject[3];
            for (int i = 0; i < 4; i++)
            {
                // There are only three parts for four pieces because the fourth piece is the
                // bucket.
                if (i < 3) (pm.part[i] = Add<SpriteRenderer>("Part").gameObject).SetActive(false);
                pieces[i] = Add<PungiMaker_Piece>("Piece");
                Skeleton(pieces[i].gameObject, 1f, "glow");
                pieces[i].pm = pm;
                pieces[i].number = i;
            }
            pm.piece = new[] { pieces[0], pieces[1], pieces[2] };
            pm.bucket = pieces[3].gameObject;
            (pieces[1].target = Make("Target")).SetActive(false);
            pieces[1].target.transform.position = new Vector3(2, 1, 0);

            pm.player = Make("Player");
            CopyCharacter copy = pm.player.AddComponent<CopyCharacter>();
            copy.enabled = false;
            copy.coord = pm;
            CharacterAnimation anim = pm.player.AddComponent<CharacterAnimation>();
            anim.enabled = false;
            anim.coord = pm;
            anim.animations = new[] { "play", "happy" };
            copy.then = new ChainableScript[] { anim };
        });
        Host.Run(0.55f);
        Assert.All(pm.piece, p => Assert.Equal("glow", Anim(p)));

        // The bucket ignores a tap before all the pieces are collected.
        pieces[3].SendMessage("OnMouseDown");
        Assert.False(pm.Collected(3));
        pieces[0].SendMessage("OnMouseDown");
        Assert.True(pm.part[0].activeSelf);

        pieces[1].SendMessage("OnMouseDown");
        // A drag without moving the mouse to the target fails: the target stays hidden and the
        // piece stays uncollected.
        pieces[1].SendMessage("OnMouseDrag");
        pieces[1].SendMessage("OnMouseUp");
        Assert.False(pieces[1].target.activeSelf);
        Assert.False(pm.Collected(1));
        pieces[1].SendMessage("OnMouseDown");
        // The test expects this screen point to reach the target at (2, 1), so the drag collects
        // piece 1.
        Host.MousePosition(new Vector3(784, 432, 0));
        pieces[1].SendMessage("OnMouseDrag");
        Assert.True(pm.Collected(1));

        pieces[2].SendMessage("OnMouseDown");
        Assert.Equal("glow", Anim(pieces[3]));
        // With every piece in, the bucket hides the parts, shows the pungi and plays effects1.
        pieces[3].SendMessage("OnMouseDown");
        Assert.False(pm.part[0].activeSelf);
        Assert.True(pm.pungi.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("effects1", Source(pm.effects).clip.name);

        // One frame lets the copy run before the skeleton data is compared.
        Host.Run(0.05f);
        Assert.Same(meera.skeletonData, pm.player.GetComponentInChildren<SkeletonAnimation>().skeletonData);
        Assert.Equal("play", Anim(pm.player.transform));
        Host.Run(1f);
        Assert.Equal("happy", Anim(pm.player.transform));
        Assert.True(pm.pungi.activeSelf);
        // About 2.15 s after the copy, the pungi hides, Meera's voice plays and the hint glows.
        Host.Run(1.1f);
        Assert.False(pm.pungi.activeSelf);
        Assert.True(pm.meeraSound.isPlaying);
        Assert.True(pm.plsc.glowImage.color.a > 0f);
    }
}
