using System;
using System.IO;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, the book's default settings and an empty
/// PERSISTENT_DATA_PATH, and builds its objects as the scene would hold them (with the example's
/// scene helpers).
/// </summary>
public abstract class SceneTest
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "storybook-tests", Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        RecordManager.root = "";
        RecordManager.Clear();
        Global.character = 1;
        Global.language = "en";
        Global.dialog = true;
        Global.music = true;
        Global.record = false;
        Global.currentRecord = -1;
        Global.pause = false;
        Global.musicMemory = null;
        Register();
    }

    /// <summary>Loads a scene that the example builds, and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    /// <summary>A skeleton with the given animations, each of the given length in seconds.</summary>
    protected static SkeletonAnimation Skeleton(GameObject go, float duration, params string[] animations)
    {
        var anims = Array.ConvertAll(animations, a => (a, duration));
        SkeletonAnimation skan = go.AddComponent<SkeletonAnimation>();
        skan.skeletonData = new SkeletonData(new[] { "English", "Portuguese" }, anims);
        go.AddComponent<MeshRenderer>();
        return skan;
    }

    /// <summary>Track 0's animation of the skeleton on the object or under it.</summary>
    protected static string Anim(Component c)
    {
        return c.GetComponentInChildren<SkeletonAnimation>().AnimationName;
    }

    /// <summary>The AudioSource that a Sound or Sounds made on its object.</summary>
    protected static AudioSource Source(Component owner)
    {
        return owner.GetComponent<AudioSource>();
    }

    protected static PlayScript Hint()
    {
        PlayScript plsc = Add<PlayScript>("Hint");
        plsc.glowImage = Add<Image>("Glow", plsc.transform);
        plsc.glowImage.color = new Color(1, 1, 1, 0);
        return plsc;
    }

    protected static Sound MakeSound(string name, Transform parent = null)
    {
        Sound sound = Add<Sound>(name, parent);
        sound.clip = Clip(name);
        return sound;
    }

    protected static Sounds MakeSounds(string name, int count, Transform parent = null)
    {
        Sounds sounds = Add<Sounds>(name, parent);
        sounds.clip = new AudioClip[count];
        for (int i = 0; i < count; i++) sounds.clip[i] = Clip(name + i);
        return sounds;
    }
}
