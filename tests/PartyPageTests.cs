/*
 * Builds a P10_Palace whose four parts sit 5 units from the origin, with two hidden light
 * skeletons. It also builds a P10_Party with two animals whose renderers start disabled, a player
 * Character with two dance moves, sounds and a hint. Assemble(true) puts the parts back at their
 * starting positions and shows the front light, while Assemble() draws them in to the centre;
 * after that the animals and the player are shown, dancing, with particles and sounds. The hint
 * glows 14 s later, and the player's voice lines depend on Global.character.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class PartyPageTests : SceneTest
{
    P10_Party party;
    P10_Palace palace;
    Character kid;

    static SpriteRenderer Part(float x, float y)
    {
        SpriteRenderer part = Add<SpriteRenderer>("Part");
        part.transform.position = new Vector3(x, y);
        return part;
    }

    void Build() => Host.Build(() =>
    {
        palace = Add<P10_Palace>("Palace");
        palace.left = Part(-5, 0);
        palace.right = Part(5, 0);
        palace.top = Part(0, 5);
        palace.bottom = Part(0, -5);
        (palace.lightBack = Skeleton(Make("Back"), 1f, "on")).gameObject.SetActive(false);
        (palace.lightFront = Skeleton(Make("Front"), 1f, "on")).gameObject.SetActive(false);
        palace.coord = party = Add<P10_Party>("Party");
        party.palace = palace;
        party.animal = new[] { Make("Hati"), Make("Khali") };
        foreach (GameObject a in party.animal)
        {
            string[] moves = { "idle", "walk", "bow", "dance" };
            // Each animal's renderer starts disabled, so finding it enabled later shows that the
            // party revealed it.
            Skeleton(a, 1f, moves).GetComponent<MeshRenderer>().enabled = false;
            a.AddComponent<ActorAnimation>().actions = moves;
            Make("Stars", a.transform, typeof(ParticleSystem));
        }
        kid = party.player = Add<Character>("Player");
        kid.actions = new[] { "idle", "fx", "walk", "sad", "cheer", "d1", "d2" };
        // These index into actions: 5 and 6 are d1 and d2.
        kid.danceMoves = new[] { 5, 6 };
        Skeleton(Make("Body", kid.transform), 1f, kid.actions).GetComponent<MeshRenderer>().enabled = false;
        Make("Confetti", kid.transform, typeof(ParticleSystem)).SetActive(false);
        party.hatiSound = MakeSound("hati");
        party.khaliSound = MakeSound("khali");
        party.playerSound = MakeSounds("voice", 3);
        party.plsc = Hint();
    });

    [Fact]
    public void ThePalaceAssemblesThenEveryoneDancesAndTheHintGlows14sLater()
    {
        Build();
        // Particles are stopped first, so the later isPlaying check shows the party restarted
        // them.
        foreach (GameObject a in party.animal) a.GetComponentInChildren<ParticleSystem>().Stop();
        Host.Run(1f);
        // One second in, the top part is already moving down from 5.
        Assert.InRange(palace.top.transform.position.y, 1.9f, 4.9f);
        // Assemble(true) sends every part back to its start and lights the front, with the animals
        // still hidden.
        palace.Assemble(true);
        Host.Run(2.5f);
        Assert.Equal(new Vector3(0, 5), palace.top.transform.position);
        Assert.Equal(new Vector3(-5, 0), palace.left.transform.position);
        Assert.True(palace.lightFront.gameObject.activeSelf);
        Assert.False(party.animal[0].GetComponent<MeshRenderer>().enabled);

        palace.Assemble();
        Host.Run(2.5f);
        // Once assembled, the top part sits at (0, 1.8) and the left part at the origin.
        Assert.Equal(new Vector3(0, 1.8f), palace.top.transform.position);
        Assert.Equal(Vector3.zero, palace.left.transform.position);
        foreach (GameObject a in party.animal)
        {
            Assert.True(a.GetComponent<MeshRenderer>().enabled && a.GetComponentInChildren<ParticleSystem>().isPlaying);
            Assert.Equal("dance", a.GetComponent<SkeletonAnimation>().AnimationName);
        }
        Assert.True(kid.GetComponentInChildren<MeshRenderer>().enabled && kid.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(party.hatiSound.isPlaying && party.khaliSound.isPlaying);
        // The default character speaks voice2; character 0 is tested separately.
        Assert.Equal("voice2", Source(party.playerSound).clip.name);

        Host.Run(13f);
        // 13 s later the kid is doing one of its dance moves and the hint is still dark; one more
        // second lights it.
        Assert.Contains(kid.GetComponentInChildren<SkeletonAnimation>().AnimationName, new[] { "d1", "d2" });
        Assert.Equal(0f, party.plsc.glowImage.color.a);
        Host.Run(1f);
        Assert.True(party.plsc.glowImage.color.a > 0f);
    }

    [Fact]
    public void AfterAnUndoRajeshDancesWithASecondLine12sLater()
    {
        Global.character = 0;
        Build();
        // After 2.5 s of the palace moving in, the undo with Assemble(true) leads to the line
        // voice0, followed by voice1 12 s later.
        Host.Run(2.5f);
        palace.Assemble(true);
        Host.Run(2.5f);
        AudioSource voice = Source(party.playerSound);
        Assert.Equal("voice0", voice.clip.name);
        Host.Run(12f);
        Assert.Equal("voice1", voice.clip.name);
    }
}
