/*
 * Cycles a highlight through the paintings in order. Each CompletedAction unlocks them all and
 * advances current, wrapping round, and delay seconds later Update makes that painting glow. A
 * StartAction from a painting locks all paintings, idles the others and plays the character
 * action, painting sound and voice. busy gates both the glow and the advance. Enhance fires once
 * paintings 0, 1 and 2 have each been played.
 */
using UnityEngine;

public class PaintingCoordinator : Coordinator {

    public Character character;
    public Painting[] paintings;
    public float delay = 2f;
    public Sounds paintingSounds;
    public Sounds playerSounds;
    private int current = -1;
    private float start;
    private bool p1act;
    private bool p2act;
    private bool p3act;
    public PlayScript plsc;

    public int getCurrent()
    {
        return current;
    }

    private bool busy = true;

    /// <summary>
    /// Indices are assigned from array order so each painting reports its own slot.
    /// </summary>
    public void Start() {
        for (var i = 0; i < paintings.Length; i++)
        {
            paintings[i].index = i;
        }
    }

    public void Update()
    {
        // busy starts true, so no painting glows before the first CompletedAction; setting it back
        // makes each glow happen once.
        if (!busy && Time.time > (start + delay))
        {
            busy = true;
            paintings[current].DoGlow();
        }
    }

    public override void StartAction(int which = -1)
    {
        // -2 is the walk request, not a painting, so it neither locks paintings nor counts as
        // played; while paused it does nothing.
        if (which == -2)
        {
            if (!Global.pause)
            {
                character.Act((int)Character.Action.WALK, false, false, true);
                busy = true;
            }
            return;
        }

        busy = true;
        if (which == 0)
        {
            p1act = true;
        }
        else if (which == 1)
        {
            p2act = true;
        }
        else if (which == 2)
        {
            p3act = true;
        }
        foreach (var a in paintings)
        {
            a.locked = true;
            if (which != a.index)
            {
                a.GoIdle();
            }
        }
        if (which >= 0)
        {
            // Action ids start at HAPPY for the first painting, one per painting index.
            character.Act((int)Character.Action.HAPPY + which, true, false, true);
            paintingSounds.Play(which);
            // Character 1 adds 3 to the voice index, so painting 2 plays clip 5; other characters
            // use the painting index directly.
            var voiceOffset = 0;
            if (Global.character == 1)
            {
                voiceOffset = 3;
            }
            playerSounds.Play(voiceOffset + which);
        }
    }


    public override void CompletedAction()
    {
        if (paintings == null || paintings.Length < 1)
        {
            return;
        }

        // On the first call every painting is made ready for clicks.
        if (current == -1)
        {
            foreach (var a in paintings)
            {
                a.WaitForClick();
            }
        }
        // When not busy, nothing advances, so a repeated call before the next glow or click does
        // not skip a painting.
        if (busy)
        {
            character.finish = true;
            start = Time.time;
            busy = false;
            // Only indices 0 to 2 set these flags, so with fewer than three paintings this never
            // fires.
            if (p1act && p2act && p3act)
            {
                plsc.Enhance();
            }
            // With three paintings, current goes -1, 0, 1, 2, then back to 0.
            current++;
            if (current >= paintings.Length)
            {
                current = 0;
            }
            foreach (var a in paintings)
            {
                a.locked = false;
            }
        }
    }
}
