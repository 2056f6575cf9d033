/*
 * Counts CompletedAction calls: the third makes the snake interactive. The fourth swaps the snake
 * for the hati skeleton, continues the story, starts player action 1, plays a sound chosen by
 * Global.character and calls Enhance. StartAction does nothing.
 */
using UnityEngine;
using Spine.Unity;

public class HatiCoordinator : Coordinator
{
    public Character player;
    public P6_Snake snake;
    public SkeletonAnimation hati;
    public Storytelling teller;
    public Sound asrc;
    public Sounds sounds;
    int phase = 0;
    public PlayScript plsc;

    public override void StartAction(int which = -1)
    {
    }

    public override void CompletedAction()
    {
        if (phase < 0) return;

        if (phase == 2)
        {
            snake.interactive = true;
        }
        else if (phase == 3)
        {
            snake.gameObject.SetActive(false);
            hati.gameObject.SetActive(true);
            if (teller) teller.Continue();
            asrc.Play();
            player.Act(1, false);

            if(Global.character == 0)
            {
                sounds.Play(0);
            } else
            {
                sounds.Play(1);
            }
            plsc.Enhance();
        }

        phase++;
    }
}
