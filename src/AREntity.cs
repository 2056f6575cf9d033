/*
 * Plays a tapped Spine character in AR. After a frame-count cooldown, a touch or click starts a
 * random animation other than the current one, lights the platform and plays sounds. Update sets
 * repeatAnim so that short clips replay until minDuration is covered. The Complete handler
 * registered in Start uses up that count by replaying the clip, then loops idle and dims the
 * platform. Input is ignored while the popup is shown.
 */
using UnityEngine;
using Spine.Unity;

public class AREntity : MonoBehaviour
{
    public Color active = Color.white;
    public Color inactive = new Color(0.8f, 0.8f, 0.8f);
    public string[] animations = { "walk", "dance" };
    public int minTouchTime = 60;
    public float minDuration = 1f;
    public GameObject popup;
    public SkeletonAnimation skeleton;
    public MeshRenderer platform;

    /// <summary>
    /// Frames counted since the last accepted tap, capped at minTouchTime; a tap counts only once
    /// the cap is reached, so with 60 taps are at least 60 frames apart, even while a finger stays
    /// down.
    /// </summary>
    private int touchCount;
    public Sound boing;
    public Sounds sounds;
    private int repeatAnim;

    private void Start()
    {
        platform.material.color = inactive;
        // Fires when a track entry completes. Tap animations are set without looping, so this runs
        // after each play of them.
        skeleton.AnimationState.Complete += te =>
            {
                if (repeatAnim > 0)
                {
                    skeleton.AnimationState.SetAnimation(0, skeleton.AnimationName, false);
                    repeatAnim--;
                }
                else if (skeleton.AnimationName != "idle")
                {
                    platform.material.color = inactive;
                    skeleton.AnimationState.SetAnimation(0, "idle", true);
                }
            };

        MeshFilter[] meshFilters = GetComponents<MeshFilter>();
        foreach(MeshFilter mf in meshFilters)
        {
            // Normals are rebuilt for every MeshFilter on this object.
            mf.mesh.RecalculateNormals();
        }
        Debug.Log(meshFilters.Length);
    }

    
    void Update()
    {
        if (popup != null && popup.activeSelf)
        {
            return;
        }

        if (touchCount < minTouchTime)
        {
            touchCount++;
        }
        if ((Input.touchCount > 0 || Input.GetMouseButtonDown(0)) && touchCount >= minTouchTime)
        {
            touchCount = 0;
            int animIndex = Random.Range(0, animations.Length);
            // Rerolls until the pick differs from the animation now playing.
            while (animations[animIndex] == skeleton.AnimationName)
            {
                animIndex = Random.Range(0, animations.Length);
            }
            skeleton.AnimationState.SetAnimation(0, animations[animIndex], false);
            boing.Play();
            float duration = skeleton.Skeleton.Data.FindAnimation(animations[animIndex]).Duration;
            float total = duration;
            repeatAnim = 0;
            // Example: duration 0.4 and minDuration 1 give totals of 0.4, 0.8 and 1.2, so
            // repeatAnim is 2 and the animation plays three times.
            while(total < minDuration)
            {
                repeatAnim++;
                total += duration;
            }
            platform.material.color = active;
            sounds.PlayRandom(false);
        }
    }
}
