/*
 * Moves the object along x to target like WalkIn, but starts in Start with no walking guard and
 * steps on a short timer instead of every frame. It finishes the same way: idle animation,
 * Coordinator notice, then enabling the follow-up scripts and disabling itself.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine.Unity;

public class WalkIn2 : ChainableScript {

	private SkeletonAnimation skan;
	public float target;
	public float speed = 1;
	private int direction;
	public Coordinator coord;
	public ChainableScript[] then;
	public string walk = "walk";
	public string idle = "idle";

	public override void Start() {
		skan = GetComponentInChildren<SkeletonAnimation>();
		skan.AnimationState.SetAnimation(0, walk, true);

		if (target > this.transform.position.x) {
			direction = 1;
		} else if (target < this.transform.position.x) {
			direction = -1;
		}
		StartCoroutine("WalkTo");
	}

	public IEnumerator WalkTo () {
		// The time of the previous step; each move is based on the actual time elapsed since then.
		float last = Time.time;
		while (Math.Abs (this.transform.position.x - target) > 0.1f) {
			Vector3 newPos = this.transform.position;
			// For example, speed 2 with 0.02 seconds since the last step moves 0.04 units.
			newPos.x += direction*speed*(Time.time - last);
			last = Time.time;
			if (direction > 0) {
				// Walking right direction
				if (newPos.x > target) {
					newPos.x = target;
				}
			} else if (direction < 0) {
				// Walking left direction 
				if (newPos.x < target) {
					newPos.x = target;
				}
			}
			this.transform.SetPositionAndRotation(newPos, this.transform.rotation);
			// Steps come about every 0.01 s instead of every frame, each covering the time since the last.
			yield return new WaitForSeconds(0.01f);
		}

    	if (idle.Length < 1) {
	        skan.AnimationState.SetEmptyAnimations(0);
	    } else {
			skan.AnimationState.SetAnimation(0, idle, true);
	    }

		if (coord != null) {
			StopAllCoroutines();
			coord.CompletedAction();
		}

		if (then != null) {
			foreach (ChainableScript scp in then) {
				scp.enabled = true;
			}

			this.enabled = false;
		}
		yield return null;
	}
}
