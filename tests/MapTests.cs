/*
 * Builds a MapInteraction with a glow and open skeleton, two map clips, a zoom sound and a hint,
 * and checks the timing after one tap. The open animation and map0 start at once, zoom starts
 * between 2.5 and 2.7 s, map1 between 7.4 and 7.6 s, and the hint glows between 13.9 and 14.1 s; a
 * second tap is ignored.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class MapTests : SceneTest
{
    [Fact]
    public void ATapOpensTheMapOnceWithItsTimedSoundsZoomAndHint()
    {
        MapInteraction map = null;
        Host.Build(() =>
        {
            map = Add<MapInteraction>("Map");
            Skeleton(map.gameObject, 1f, "glow", "open").startingAnimation = "glow";
            map.sound = MakeSounds("map", 2);
            map.zoom = MakeSound("zoom");
            map.plsc = Hint();
        });
        Host.Step();
        AudioSource sound = Source(map.sound), zoom = Source(map.zoom);

        map.SendMessage("OnMouseDown");
        Assert.Equal("open", map.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
        Assert.True(sound.isPlaying);
        Assert.Equal("map0", sound.clip.name);
        Host.Run(2.5f);
        Assert.False(zoom.isPlaying);
        // By now the map0 clip has ended, and the second tap does not restart it.
        map.SendMessage("OnMouseDown");
        Assert.False(sound.isPlaying);
        Host.Run(0.2f);
        Assert.True(zoom.isPlaying);

        Host.Run(4.7f);
        Assert.False(sound.isPlaying);
        Host.Run(0.2f);
        Assert.Equal("map1", sound.clip.name);
        Assert.True(sound.isPlaying);

        Host.Run(6.3f);
        Assert.Equal(0f, map.plsc.glowImage.color.a);
        Host.Run(0.2f);
        Assert.True(map.plsc.glowImage.color.a > 0f);
    }
}
