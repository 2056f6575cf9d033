/*
 * A pungi piece collected either by clicking, when it has no target, or by dragging it onto its
 * target. Pressing shows the target, records the pointer position and stops the glow. Dragging
 * moves the piece to the pointer and collects it once it is within snapDistance of the target on
 * both axes. Releasing hides the target again unless singleUse. complete blocks all input after a
 * snap.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class PungiMaker_Piece : MonoBehaviour {
    public PungiMaker pm;
    public int number;
    public GameObject target;
    public bool singleUse;
    public float snapDistance = 0.5f;
    private bool complete;
    private Vector3 dragStart;
    private Vector3 dragOffset;
    private SkeletonAnimation skan;

    public void Start()
    {
        skan = GetComponent<SkeletonAnimation>();
    }
    /// <summary>
    /// Stopping the glow sets an empty animation with zero mix, so it stops at once.
    /// </summary>
    public void Glow(bool enabled = true)
    {
        // An already glowing piece ignores another Glow(true), so its loop is not restarted.
        if (skan == null || (enabled && skan.AnimationName == "glow"))
        {
            return;
        }
        if (enabled)
        {
            skan.AnimationState.SetAnimation(0, "glow", true);
        }
        else
        {
            skan.AnimationState.SetEmptyAnimation(0, 0f);
        }
    }

    public void OnMouseDown()
    {
        if (complete)
        {
            return;
        }
        if (target == null)
        {
            // A piece with no target is hidden and collected on press; complete stays false.
            gameObject.SetActive(false);
            pm.Collect(number);
        }
        else
        {
            target.SetActive(true);
            dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is zeroed so the drag stays on the z 0 plane regardless of the camera's depth.
            dragStart.z = 0f;
            dragOffset = default(Vector3);

            Glow(false);
        }
    }

    public void OnMouseUp()
    {
        if (complete)
        {
            return;
        }
        if (!singleUse)
        {
            target.SetActive(false);
        }
    }
    public void OnMouseDrag()
    {
        if (complete)
        {
            return;
        }
        // singleUse pieces never move; pressing only shows their target, which stays shown.
        if (singleUse || Global.pause)
        {
            return;
        }
        dragOffset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - dragStart;
        dragOffset.z = 0f;
        // This puts the piece at the pointer's world position, not at its grab offset.
        transform.position = dragStart + dragOffset;
        // Example: with snapDistance 0.5, a piece at (1.2, 0.3) and a target at (1.0, 0.0) differ
        // by 0.2 and 0.3, so it is collected. A number already collected never snaps.
        if (!pm.Collected(number) && (System.Math.Abs(transform.position.x - target.transform.position.x) < snapDistance)
            && (System.Math.Abs(transform.position.y - target.transform.position.y) < snapDistance))
        {
            complete = true;
            gameObject.SetActive(false);
            pm.Collect(number);
        }
    }
}
