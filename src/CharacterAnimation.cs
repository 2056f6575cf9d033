/*
 * Plays the animations list in order, each once, starting with the first in Start. Every
 * completion notifies the coordinator and starts the next, so three names give three
 * CompletedAction calls.
 */
using Spine.Unity;
using Spine;
using UnityEngine;

public class CharacterAnimation : ChainableScript
{
    SkeletonAnimation skan;
    public Coordinator coord;
    public string[] animations;
    int index = 0;

    public override void Start()
    {
        skan = GetComponentInChildren<SkeletonAnimation>();
        skan.state.Complete += delegate
        {
            if(coord != null)
                coord.CompletedAction();

            index++;
            if(index < animations.Length)
                Play(index);
        };

        Play(0);
    }

    public void Play(int index)
    {
        skan.AnimationState.ClearTrack(0);
        skan.AnimationState.SetAnimation(0, animations[index], false);
    }
}
