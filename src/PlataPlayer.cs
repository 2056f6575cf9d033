using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class PlataPlayer : ChainableScript
{
    public Coordinator coord;
    public List<string> animations;

    private SkeletonAnimation skan;

    // Start is called before the first frame update
    public void Awake()
    {
        skan = GetComponent<SkeletonAnimation>();
    }

    public void Ready()
    {
    }

    /// <summary>
    /// which indexes animations. With clear, tracks fade to empty over 0.1 seconds and are cleared
    /// before the new animation starts.
    /// </summary>
    public void Act(int which, bool loop = true, bool clear = false)
    {
        // Looked up here as well in case Act runs before Awake.
        if (skan == null)
        {
            skan = GetComponent<SkeletonAnimation>();
        }

        if (clear)
        {
            skan.AnimationState.SetEmptyAnimations(0.1f);
            skan.AnimationState.ClearTracks();
        }
        skan.AnimationState.SetAnimation(0, animations[which], loop);
    }

    /// <summary>
    /// Plays animation 0 and advances the coordinator, except while paused.
    /// </summary>
    private void OnMouseDown()
    {
        if (Global.pause)
        {
            return;
        }

        Act(0);
        coord.CompletedAction();
    }
}
