/*
 * Runs a two-animal scene: after the first completed action it waits for a drag, then each frame
 * aims the character's effect at the cursor and makes the animal on the cursor's side dance with
 * its own sound. Once both sides have been visited, it calls the play script's Enhance every
 * frame.
 */
using UnityEngine;

public class AnimalCoordinator : Coordinator
{
    public Character character;
    public Animal[] animals;
    public Sounds animalSounds;
    /// <summary>
    /// Stays 0 until CompletedAction, becomes 1 until a drag starts with option 1, and becomes 2
    /// while the cursor drives the animals.
    /// </summary>
    int phase = 0;
    public Sound playerSound;
    /// <summary>
    /// Records the side whose sound last played (1 left, 2 right), so a clip starts only when the
    /// cursor crosses sides.
    /// </summary>
    int sound = 0;
    public PlayScript plsc;

    bool leftVisited = false;
    bool rightVisited = false;

    public override void StartAction(int which = -1)
    {
        if (phase == 1 && which == 1) //user dragged
        {
            if (!Global.pause)
            {
                phase = 2;
                animals[0].Glow();
                animals[1].Glow();
            }
        }
    }

    public override void CompletedAction()
    {
        if (phase < 0) return;
        if (phase == 0) phase = 1;
    }

    public void Update()
    {
        if (phase == 2)
        {
            if (!Global.pause)
            {
                Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                character.TargetedPlay(mouse, 1);
                if (!playerSound.isPlaying) playerSound.Play();

                if (mouse.x < 0)
                {
                    animals[0].Dance();
                    if (rightVisited) animals[1].GoIdle();
                    leftVisited = true;

                    if (animalSounds && sound != 1)
                    {
                        animalSounds.Play(1);
                        sound = 1;
                    }
                }
                else
                {
                    if (leftVisited) animals[0].GoIdle();
                    animals[1].Dance();
                    rightVisited = true;
                    if (animalSounds && sound != 2)
                    {
                        animalSounds.Play(0);
                        sound = 2;
                    }
                }

                if (leftVisited && rightVisited) plsc.Enhance();
            }
        }
    }
}
