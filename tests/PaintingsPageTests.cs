/*
 * Three Painting skeletons and a Character report to one PaintingCoordinator, along with an
 * opening CharacterAnimation. After the intro, painting 0 glows. Each round taps the glowing
 * painting and also the next one, and expects only the glowing one to play, the character to
 * perform action i+2, and painting i's sound to play with voice i+3. A few seconds later the next
 * painting glows; after all three rounds the hint lights and a tap on the character makes it walk.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Scenes;

public class PaintingsPageTests : SceneTest
{
    [Fact]
    public void EachTappedPaintingPlaysWithTheCharacterThenTheNextGlowsAndAllThreeLightTheHint()
    {
        PaintingCoordinator pc = null;
        SkeletonAnimation skan = null;
        Host.Build(() =>
        {
            pc = Add<PaintingCoordinator>("PaintingCoordinator");
            pc.plsc = Hint();
            pc.paintingSounds = MakeSounds("painting", 3);
            pc.playerSounds = MakeSounds("voice", 6);
            pc.paintings = new Painting[3];
            for (int i = 0; i < 3; i++)
            {
                pc.paintings[i] = Add<Painting>("Painting" + i);
                pc.paintings[i].pc = pc;
                Skeleton(pc.paintings[i].gameObject, 1f, "idle", "glow", "play_pungi");
            }
            Character character = pc.character = Add<Character>("Character");
            character.coord = pc;
            character.option = -2;
            character.delay = 0.2f;
            character.actions = new[] { "idle", "walk", "happy", "sad", "dance" };
            character.gameObject.AddComponent<CharacterInteraction>();
            skan = Skeleton(character.gameObject, 1f, character.actions);

            CharacterAnimation opening = Add<CharacterAnimation>("Opening");
            opening.coord = pc;
            opening.animations = new[] { "intro" };
            Skeleton(opening.gameObject, 1f, "intro");
        });
        SkeletonAnimation[] art = System.Array.ConvertAll(pc.paintings, p => p.GetComponent<SkeletonAnimation>());
        Host.Run(3.1f);
        Assert.Equal("glow", art[0].AnimationName);

        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(0f, pc.plsc.glowImage.color.a);
            pc.paintings[i].SendMessage("OnMouseUp");
            // The next painting is tapped too early on purpose; it stays idle until the current
            // round ends.
            pc.paintings[(i + 1) % 3].SendMessage("OnMouseUp");
            Host.Run(0.5f);
            Assert.Equal("play_pungi", art[i].AnimationName);
            Assert.Equal("idle", art[(i + 1) % 3].AnimationName);
            // Action index i+2 gives happy, sad and dance for paintings 0, 1 and 2.
            Assert.Equal(pc.character.actions[i + 2], skan.AnimationName);
            Assert.Equal("painting" + i, Source(pc.paintingSounds).clip.name);
            // Voice clips are offset by 3, so paintings 0–2 use voice3–voice5.
            Assert.Equal("voice" + (i + 3), Source(pc.playerSounds).clip.name);
            // The painting returns to idle within 1.6 s; the character goes idle and the next
            // painting glows within a further 2.1 s.
            Host.Run(1.6f);
            Assert.Equal("idle", art[i].AnimationName);
            Host.Run(2.1f);
            Assert.Equal("idle", skan.AnimationName);
            Assert.Equal("glow", art[(i + 1) % 3].AnimationName);
        }
        Assert.True(pc.plsc.glowImage.color.a > 0f);

        pc.character.SendMessage("OnMouseDown");
        Host.Run(0.25f);
        Assert.Equal("walk", skan.AnimationName);
    }
}
