/*
 * Clickable painting that cycles through idle, glow and play animations. A click while
 * interactive, unlocked and not paused reports its index to PaintingCoordinator.StartAction and
 * loops the play animation. After total completed loops it returns to idle and calls
 * CompletedAction.
 */
using UnityEngine;

using Spine;
using Spine.Unity;

public class Painting : MonoBehaviour
{

    public int index = -1;
    public PaintingCoordinator pc;
    public string idle = "idle";
    public string glow = "glow";
    public string play = "play_pungi";
    private int count = 0;
    public int total = 2;
    public bool locked;
    private bool interactive;
    private SkeletonAnimation skan;

    void Start()
    {
        skan = GetComponentInChildren<SkeletonAnimation>();
        skan.AnimationState.SetAnimation(0, idle, true);
        // Complete fires at the end of every loop of a looping animation. Any non-idle animation
        // is counted, including glow, so a glowing painting also returns to idle and reports
        // completion after total loops.
        skan.state.Complete += delegate (TrackEntry te)
        {
            if (skan.AnimationName == idle)
            {
                return;
            }
            count++;
            if (count >= total)
            {
                GoIdle();
                pc.CompletedAction();
            }
        };
    }

    public void GoIdle(bool onlyClear = false)
    {
        // A zero mix duration clears the track immediately. onlyClear skips restoring idle and
        // interactivity.
        skan.state.SetEmptyAnimations(0f /*mixduration*/);
        if (!onlyClear)
        {
            interactive = true;
            skan.AnimationState.SetAnimation(0, idle, true);
        }
    }

    public void DoGlow()
    {
        if (skan == null)
        {
            skan = GetComponentInChildren<SkeletonAnimation>();
        }
        // The counter resets so the glow loops count from zero.
        skan.AnimationState.ClearTracks();
        GoIdle(true);
        count = 0;
        skan.AnimationState.SetAnimation(0, glow, true);
    }

    public void WaitForClick()
    {
        interactive = true;
    }

    private void PlayAction()
    {
        GoIdle(true);
        // Clicks are refused while playing until GoIdle restores interactivity.
        interactive = false;
        count = 0;
        skan.AnimationState.SetAnimation(0, play, true);
    }

    private void OnMouseUp()
    {
        if (interactive && !locked && !Global.pause)
        {
            count = -1;
            pc.StartAction(index);
            PlayAction();
        }
    }

}
