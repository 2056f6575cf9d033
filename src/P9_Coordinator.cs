/*
 * Runs a phase counter that CompletedAction advances. Phase 1 plays an opening voice clip. Phase 2
 * starts hati's actions, enables the jutti click target, makes the player act and turns them 180
 * degrees. A jutti click calls StartAction(3), which jumps to phase 4: sounds and voice play,
 * jutti is disabled, hati gets its second actions, the player faces forward again with an effect
 * and a float dance, and the glow starts.
 */
using UnityEngine;

public class P9_Coordinator : Coordinator {

    public Transform player;
    public Sound juttiSound;
    public Sounds playerSounds;
    private WalkIn playerWI;
    private Character playerCH;

    public Spine.Unity.SkeletonAnimation hati;
    public Sound hatiHey;
    private WalkIn hatiWI;
    private ActorAnimation hatiAA;
    public P9_Jutti jutti;

    private int phase = 0;
    public PlayScript plsc;

    /// <summary>
    /// Components are cached once so later phases can use them directly.
    /// </summary>
    void Start () {
        if (playerWI == null)
        {
            playerWI = player.GetComponent<WalkIn>();
            playerCH = player.GetComponent<Character>();
        }
        if (hatiWI == null)
        {
            hatiWI = hati.GetComponent<WalkIn>();
            hatiAA = hati.GetComponent<ActorAnimation>();
        }
    }

    public override void StartAction(int which = -1)
    {
        if (phase == 2 || phase == 3)
        {
            if (which == 3)
            {
                // Forcing phase 3 makes the increment in CompletedAction land on 4, so a click in
                // phase 2 or 3 always reaches the final step; from phase 4 on, clicks are ignored.
                phase = 3; // we skip even-odd turns
                CompletedAction();
            }
        }
    }

    public override void CompletedAction()
    {
        phase++;
        if (phase == 1)
        {
            // Voice indices: character 0 uses 0 here and 1 at the end; any other character uses 2
            // and 3.
            if (Global.character == 0)
            {
                playerSounds.Play(0);
            }
            else
            {
                playerSounds.Play(2);
            }
        }
        // A CompletedAction arriving in phase 2 moves to 3, which matches no branch and changes
        // nothing.
        if (phase == 2)
        {
            hatiAA.enabled = true;
            hatiAA.Act(new int[] { 0, 2 }, false);
            jutti.enabled = true;
            hatiHey.Play();
            playerCH.ActNow(1, true, false);
            player.SetPositionAndRotation(player.position, Quaternion.Euler(new Vector3(0, -180)));
        } else if (phase == 4)
        {
            juttiSound.Play();
            if (Global.character == 0)
            {
                playerSounds.Play(1);
            }
            else
            {
                playerSounds.Play(3);
            }
            jutti.enabled = false;
            hatiAA.Act(new int[] { 1, 3 }, false);
            player.SetPositionAndRotation(player.position, Quaternion.Euler(new Vector3(0, 0)));
            playerCH.ActNow(2, true, true);
            playerCH.PlayEffect(0, true);
            playerCH.floatDance(true, false);
            plsc.Enhance();
        }
    }
}
