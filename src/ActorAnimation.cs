/*
 * Drives a Spine SkeletonAnimation through named actions, either one action or a queued sequence
 * of action indices. Act(int) and Act(string) switch track 0 only when the requested animation
 * differs from the current one. Act(int[]) plays the first index and queues the rest. The Complete
 * handler set up in Start plays the next queued index as each animation completes. Once the queue
 * is empty it reports CompletedAction to the coordinator a single time.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class ActorAnimation : MonoBehaviour
{
    public string[] actions;
    public Coordinator coord;

    private SkeletonAnimation skan;
    private List<int> sequence;
    private bool startedSequence;
    private bool started;

    // Should only be used when SkeletonAnimation is believed to be loaded. Runs once, whether the
    // engine or an early Act calls it first.
    private void Start()
    {
        if (started) return;
        started = true;
        skan = GetComponent<SkeletonAnimation>();
        // In Spine, Complete also fires at the end of each loop of a looping entry, so a queued
        // step follows the first cycle of the current one.
        skan.state.Complete += te =>
            {
                if (sequence != null && sequence.Count > 0)
                {
                    int next = sequence[0];
                    // Act runs before RemoveAt, so the element just started is the one dropped
                    // from the queue.
                    Act(next);
                    sequence.RemoveAt(0);
                }
                else if (startedSequence)
                {
                    // startedSequence limits the coordinator to one call per sequence; later
                    // completions with an empty queue do nothing.
                    if (coord != null)
                    {
                        coord.CompletedAction();
                    }
                    startedSequence = false;
                }
            };
    }

    public void Act(int action, bool loop = true, bool clear = true)
    {
        if (skan == null)
        {
            Start();
        }

        // Asking for the animation already playing leaves it running without a restart, even if
        // loop differs.
        if (skan.AnimationName != actions[action])
        {
            if (clear)
            {
                skan.AnimationState.ClearTracks();
            }
            skan.AnimationState.SetAnimation(0, actions[action], loop);
        }
    }

    public void Act(string action, bool clear = true)
    {
        if (skan == null)
        {
            Start();
        }

        if (skan.AnimationName != action)
        {
            if (clear)
            {
                skan.AnimationState.ClearTracks();
            }
            skan.AnimationState.SetAnimation(0, action, true);
        }
    }

    public void Act(int[] seq, bool clear = true)
    {
        if (skan == null)
        {
            skan = GetComponent<SkeletonAnimation>();
        }

        // seq needs at least one index. The list is a copy, so later changes to the caller's array
        // don't affect the queue.
        sequence = new List<int>(seq);
        startedSequence = true;
        Act(sequence[0], true, clear);
        sequence.RemoveAt(0);
    }
}
