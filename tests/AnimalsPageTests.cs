/*
 * Checks the animals page: a character skeleton opens with its intro, two animals wait, and
 * pointer moves to either side of the screen make the animal on that side dance. The shared Build
 * lays out the scene, and each test then drives it with SendMessage("OnMouseDown") and
 * Host.MousePosition followed by Step. The first test follows the sound, effect, flip and hint
 * changes on each side. The second test checks that the turn-taking still works when animalSounds
 * is null.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class AnimalsPageTests : SceneTest
{
    AnimalCoordinator ac;
    SkeletonAnimation skan;
    ParticleSystem effect;

    /// <summary>
    /// Each animal gets a child skeleton with idle, glow and dance. The character's skeleton has
    /// idle, play and intro, and its "play" action is option 1 of its actions.
    /// </summary>
    void Build() => Host.Build(() =>
    {
        MainCamera();
        ac = Add<AnimalCoordinator>("AnimalCoordinator");
        ac.plsc = Hint();
        ac.playerSound = MakeSound("pungi");
        ac.animalSounds = MakeSounds("animal", 2);
        ac.animals = new Animal[2];
        for (int i = 0; i < 2; i++)
        {
            ac.animals[i] = Add<Animal>("Animal" + i);
            Skeleton(Make("Skeleton", ac.animals[i].transform), 1f, "idle", "glow", "dance");
        }
        Character character = ac.character = Add<Character>("Character");
        character.coord = ac;
        character.option = 1;
        character.actions = new[] { "idle", "play" };
        character.gameObject.AddComponent<CharacterInteraction>();
        CharacterAnimation opening = character.gameObject.AddComponent<CharacterAnimation>();
        opening.coord = ac;
        opening.animations = new[] { "intro" };
        skan = Skeleton(Make("Skeleton", character.transform), 1f, "idle", "play", "intro");
        effect = Add<ParticleSystem>("Effect", character.transform);
    });

    [Fact]
    public void AfterTheOpeningADragMakesTheAnimalOnThePointersSideDanceAndBothSidesLightTheHint()
    {
        Build();
        Host.Step();
        Assert.Equal("intro", skan.AnimationName);
        // A press during the opening is ignored, so after a second the first animal is still idle.
        ac.character.SendMessage("OnMouseDown");
        Host.Run(1f);
        Assert.Equal("idle", Anim(ac.animals[0]));

        // A press after the opening puts every animal in the glow animation, waiting for a side to
        // be chosen.
        ac.character.SendMessage("OnMouseDown");
        Assert.All(ac.animals, a => Assert.Equal("glow", Anim(a)));

        AudioSource animalSource = Source(ac.animalSounds);
        // x = 100 is left of the 640-pixel centre of the default 1280-wide screen, so the left
        // animal dances. The animal sound then holds clip "animal1", the other index, and the
        // hint's glow stays at alpha 0 until both sides have had a turn.
        Host.MousePosition(new Vector3(100, 300, 0));
        Host.Step();
        Assert.Equal("dance", Anim(ac.animals[0]));
        Assert.Equal("glow", Anim(ac.animals[1]));
        Assert.Equal("animal1", animalSource.clip.name);
        Assert.Equal("play", skan.AnimationName);
        Assert.True(effect.isPlaying);
        Assert.Equal(-0.5f, effect.transform.position.x);
        Assert.Equal(180f, skan.transform.rotation.y);
        Assert.True(ac.playerSound.isPlaying);
        Assert.Equal(0f, ac.plsc.glowImage.color.a);

        // x = 1200 is right of centre, so the roles swap. With both sides now used, the hint's
        // glow becomes visible.
        Host.MousePosition(new Vector3(1200, 300, 0));
        Host.Step();
        Assert.Equal("idle", Anim(ac.animals[0]));
        Assert.Equal("dance", Anim(ac.animals[1]));
        Assert.Equal("animal0", animalSource.clip.name);
        Assert.Equal(0.3f, effect.transform.position.x);
        Assert.Equal(0f, skan.transform.rotation.y);
        Assert.True(ac.plsc.glowImage.color.a > 0f);
    }

    [Fact]
    public void WithoutAnimalSoundsBothSidesStillTakeTurnsAndLightTheHint()
    {
        Build();
        // animalSounds is cleared after Build but before the first step. Running 1.1 s then gets
        // past the opening, so a single press starts the choice.
        ac.animalSounds = null;
        Host.Run(1.1f);
        ac.character.SendMessage("OnMouseDown");
        Host.MousePosition(new Vector3(100, 300, 0));
        Host.Step();
        Host.MousePosition(new Vector3(1200, 300, 0));
        Host.Step();
        Assert.Equal("idle", Anim(ac.animals[0]));
        Assert.Equal("dance", Anim(ac.animals[1]));
        Assert.True(ac.plsc.glowImage.color.a > 0f);
    }
}
