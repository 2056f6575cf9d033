/*
 * Plays a one-shot Spine "open" animation when the object is clicked, then runs a timed sequence.
 * A sound plays at once, the zoom sound after 2.6 s, another sound after 7.5 s, and the
 * PlayScript's Enhance after 14 s. Clicks are ignored while paused or while open is already the
 * current animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;

public class MapInteraction : MonoBehaviour
{

    public float delay = 2f;
    public Sounds sound;
    public Sound zoom;
    private SkeletonAnimation skan;
    public string glow = "glow";
    public string open = "open";
    public PlayScript plsc;

    private void Start()
    {
        skan = GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// A which of 1 plays the zoom sound and 2 plays index 1 of sound; any other value is used as
    /// the index, so 0 plays index 0.
    /// </summary>
    IEnumerator PlayAfter(int which, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        if (which == 1)
        {
            zoom.Play();
        }
        else if (which == 2)
        {
            sound.Play(1);
        }
        else
        {
            sound.Play(which);
        }

        yield return null;
    }

    IEnumerator GlowAfter(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        plsc.Enhance();
        yield return null;
    }
    public void OnMouseDown()
    {
        // Comparing against open keeps a second click from restarting the animation and stacking
        // another set of timed sounds.
        if (skan.AnimationName != open && !Global.pause)
        {
            skan.AnimationState.SetAnimation(0, open, false);
            sound.Play(0);
            StartCoroutine(PlayAfter(1, 2.6f));
            StartCoroutine(PlayAfter(2, 7.5f));
            StartCoroutine(GlowAfter(14f));
        }
    }
}
