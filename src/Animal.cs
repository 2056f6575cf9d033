/*
 * Switches a child Spine skeleton between named idle, glow and dance loops. It starts in idle and
 * skips calls that would restart the playing loop.
 */
using UnityEngine;
using Spine.Unity;

public class Animal : ChainableScript
{
    public string idle = "idle", glow = "glow", dance = "dance";
    private SkeletonAnimation skan;

    public override void Start()
    {
        skan = GetComponentInChildren<SkeletonAnimation>();
        skan.AnimationState.SetAnimation(0, idle, true);
    }

    public void GoIdle()
    {
        if (skan.AnimationName != idle)
        {
            skan.AnimationState.SetAnimation(0, idle, true);
        }
    }

    public void Glow()
    {
        // Glow is ignored while dancing, so it cannot interrupt a dance.
        if (skan.AnimationName != dance)
        {
            skan.AnimationState.SetAnimation(0, glow, true);
        }
    }

    public void Dance()
    {
        if (skan.AnimationName != dance)
        {
            skan.AnimationState.SetAnimation(0, dance, true);
        }
    }
}
