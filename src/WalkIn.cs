/*
 * Walks the object along x to target while a Spine walk animation loops. On arrival it switches to
 * idle, or clears track 0 when idle is empty, notifies the Coordinator, and enables the follow-up
 * scripts while disabling itself. The walking flag keeps a second StartWalking call from starting
 * another walk.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine.Unity;

public class WalkIn : ChainableScript {

	private SkeletonAnimation skan;
	public float target;
	public float speed = 1;
	/// <summary>
	/// Either 1 or -1, set from the starting side of target. It is not reassigned when x already
	/// equals target, but then the walk loop ends at once.
	/// </summary>
	private int direction;
	private bool walking = false;
	public Coordinator coord;
	public ChainableScript[] then;
	public string walk = "walk";
	public string idle = "idle";

	public override void Start() {
		StartWalking();
	}

	public void StartWalking () {
		if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

		if (!this.walking) {
			skan.AnimationState.SetAnimation(0, walk, true);

			if (target > this.transform.position.x) {
				direction = 1;
			} else if (target < this.transform.position.x) {
				direction = -1;
			}
			StartCoroutine("WalkTo");
		}
	}

	IEnumerator WalkTo () {
		walking = true;
		// The walk ends within 0.1 of target, and the clamp below keeps each step from passing
		// target. At speed 1 and 60 frames per second, each step moves about 0.0167.
		while (Math.Abs (this.transform.position.x - target) > 0.1f) {
			Vector3 newPos = this.transform.position;
			newPos.x += direction*speed*Time.deltaTime;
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
			yield return null;
		}

    	// An empty idle name leaves track 0 empty instead of playing an animation.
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

			// This object disables itself only when a then array exists.
			this.enabled = false;
		}

		walking = false;
		yield return null;
	}

	/// <summary>
	/// Stops a walk in progress without changing the animation.
	/// </summary>
	public void Clear() {
		StopAllCoroutines();
	}
}
