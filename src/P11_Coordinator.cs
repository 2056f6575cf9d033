/*
 * On scene start it picks a Spine animation by Global.character and plays it once. It also starts
 * the matching voice clip and clears all animation tracks after 4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class P11_Coordinator : MonoBehaviour {

    public Spine.Unity.SkeletonAnimation skan;
    public Sounds playerSounds;

    IEnumerator playAfter(int which, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        playerSounds.Play(which);
        yield return null;
    }

	// Use this for initialization
	void Start () {
        // A character at or below 0 gets page11_raj and 1 gets page11_meera; higher values keep
        // the initial name.
        var name = "";
        if (Global.character <= 0)
        {
            name = "page11_raj";
        }
        else if (Global.character == 1)
        {
            name = "page11_meera";
        }
        // Any exception from SetAnimation is logged as a warning, so the voice and the stop timer
        // are still set up.
        try
        {
            skan.AnimationState.SetAnimation(0, name, false);
        }
        catch (System.Exception e)
        {
            Debug.LogWarningFormat("{0}@Start: {1}", e.GetType().Name, e.Message);
        }

        // Only 0 and 1 play a voice (clips 0 and 1); a negative character gets the animation with
        // no voice.
        if (Global.character == 0)
        {
            StartCoroutine(playAfter(0, 0f));
        }
        else if (Global.character == 1)
        {
            StartCoroutine(playAfter(1, 0f));
        }
        StartCoroutine(StopAnimationAfter(4f));
    }


    IEnumerator StopAnimationAfter(float delay = 0f)
    {
        // With no skeleton the coroutine ends at once instead of waiting.
        if (skan != null)
        {
            yield return new WaitForSeconds(delay);
            skan.AnimationState.ClearTracks();
        }
    }
}
