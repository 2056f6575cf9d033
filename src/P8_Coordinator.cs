/*
 * Runs a three-phase sequence, one phase per CompletedAction. Phase 1 disables the player's
 * Character and enables CharacterInteraction. Phase 2 re-enables Character, walks the player to
 * (5, 1.5), plays the pungi sound and completes itself 2 s later. Phase 3 sets khalia acting,
 * plays the snake sound, alternates the player between happy and sad, plays a voice after 1 s and
 * starts the glow. StartAction(0) advances only during phase 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class P8_Coordinator : Coordinator {

    public Transform player;
    public Sound snakeSounds;
    public Sound rajeshSound;
    public Sound meeraSound;
    public Sound pungiSound;
    private WalkIn playerWI;
    private Character playerCH;
    private CharacterInteraction playerIN;
    public Spine.Unity.SkeletonAnimation khalia;
    private ActorAnimation khaliaAA;
    private int phase = 0;
    public PlayScript plsc;

    public override void StartAction(int which = -1)
    {
        // Requests in any other phase are ignored, so once phase 2 begins the timed
        // DelayedComplete alone moves it to phase 3.
        if (which == 0 && phase == 1)
        {
            CompletedAction();
        }
    }

    public IEnumerator DelayedComplete(float delay)
    {
        yield return new WaitForSeconds(delay);
        CompletedAction();
        yield return null;
    }

    IEnumerator PlayAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Character 0 plays rajeshSound; any other value plays meeraSound.
        if (Global.character == 0)
        {
            rajeshSound.Play();
        }
        else
        {
            meeraSound.Play();
        }
        yield return null;
    }

    public override void CompletedAction()
    {
        // Player components are looked up on the first call and reused after that.
        if (playerWI == null)
        {
            playerWI = player.GetComponent<WalkIn>();
            playerCH = player.GetComponent<Character>();
            playerIN = player.GetComponent<CharacterInteraction>();
        }
        if (khaliaAA == null)
        {
            khaliaAA = khalia.GetComponent<ActorAnimation>();
        }

        // Calls after phase 3 still increment phase but match no branch.
        phase++;
        if (phase == 1)
        {
            playerCH.enabled = false;
            playerIN.enabled = true;
        }
        else if (phase == 2)
        {
            playerCH.enabled = true;
            playerCH.TargetedPlay(new Vector3(5f, 1.5f), (int)Character.Action.WALK, false);
            pungiSound.Play();
            StartCoroutine("DelayedComplete", 2f);
        }
        else if (phase == 3)
        {
            if (khaliaAA == null)
            {
                khaliaAA = khalia.GetComponent<ActorAnimation>();
            }
            khaliaAA.Act(new [] { 0 /*ACT_IDLE*/, 1 /*ACT_PLAY*/}, true);
            snakeSounds.Play();
            playerCH.StopPlaying(-1);
            playerCH.delay = 0.2f;
            playerCH.Act(new[] {(int)Character.Action.HAPPY, (int)Character.Action.SAD}, true, true, true);
            StartCoroutine("PlayAfter", 1f);
            plsc.Enhance();
        }
    }
}
