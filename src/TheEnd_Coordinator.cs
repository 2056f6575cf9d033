/*
 * Prepares the closing scene on start: it picks the photo skeleton's skin by language, moves both
 * skeletons' current track-0 animations to animOffset, and plays sound 0 after 0.95 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class TheEnd_Coordinator : MonoBehaviour {

	public SkeletonAnimation photosSkan;
	public SkeletonAnimation hatiSkan;

	public float animOffset = 6f;

	public Sounds playerSounds;

	IEnumerator playAfter(int which, float delay = 0.0f) {
		yield return new WaitForSeconds(delay);
		playerSounds.Play(which);
		yield return null;
	}
	
	// Use this for initialization
	void Start () {
		if (Global.language == "en") {
			photosSkan.skeleton.SetSkin("English");
		} else {
			photosSkan.skeleton.SetSkin("Portuguese");
		}

		// AnimationStart makes each track entry begin animOffset seconds into its animation.
		photosSkan.state.GetCurrent(0).AnimationStart = animOffset;
		hatiSkan.state.GetCurrent(0).AnimationStart = animOffset;
		StartCoroutine(playAfter(0,0.95f));
	}
}
