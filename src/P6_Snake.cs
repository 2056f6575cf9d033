/*
 * Snake piece that loops its glow animation from Start. When clicked while interactive and not
 * paused, it reports completion to its Coordinator.
 */
using UnityEngine;


public class P6_Snake : ChainableScript
{

    public Coordinator coord;
    public bool interactive = false;
    public string glow = "glow";
    private Spine.Unity.SkeletonAnimation skan;


    public override void Start()
    {
        // Runs the ChainableScript setup before the skeleton is configured.
        base.Start();
        skan = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        skan.timeScale = 0;
        skan.AnimationState.ClearTracks();
        skan.AnimationState.SetAnimation(0, glow, true);
        skan.timeScale = 1;
    }

    public void OnMouseDown()
    {
        // A missing coordinator makes the click a no-op.
        if (coord && interactive && !Global.pause)
        {
            coord.CompletedAction();
        }
    }
}
