/*
 * Slides four sprite pieces between the positions they start the scene in and fixed assembled
 * positions: top at y 1.8, bottom at y -0.6, and left and right at x 0. When a run finishes it
 * turns on two light animations and reports to the Coordinator. Assemble starts MoveParts by name,
 * stopping any run already going, so a new call reverses from wherever the pieces are. Passing
 * undo true moves them back toward their start positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class P10_Palace : MonoBehaviour {

    public SpriteRenderer left;
    public SpriteRenderer right;
    public SpriteRenderer top;
    public SpriteRenderer bottom;
    public Coordinator coord;
    public Spine.Unity.SkeletonAnimation lightBack;
    public Spine.Unity.SkeletonAnimation lightFront;

    public float speed = 2f;
    private Vector3 leftStart = Vector3.zero;
    private Vector3 rightStart = Vector3.zero;
    private Vector3 topStart = Vector3.zero;
    private Vector3 bottomStart = Vector3.zero;
    private bool working;

    /// <summary>
    /// Start positions are the targets for undo and the end test when moving back.
    /// </summary>
    public void Start()
    {
        leftStart = left.transform.position;
        rightStart = right.transform.position;
        topStart = top.transform.position;
        bottomStart = bottom.transform.position;
    }

    IEnumerator MoveParts(object direction)
    {
        // The argument comes boxed because the coroutine is started by name, and it is inverted:
        // undo false gives dir true, which means assemble.
        var dir = !(bool)direction;
        working = true;
        // Only the top piece decides when the loop ends. Assembling stops once top is at or below
        // y 1.85, within 0.05 of 1.8; undoing stops within 0.05 below topStart.y. The other three
        // pieces are snapped afterwards, wherever they got to.
        while (dir ? top.transform.position.y > 1.85f : top.transform.position.y < (topStart.y - 0.05f))
        {
            // Lerping from the current position by Time.deltaTime*speed eases out: at speed 2 and
            // 60 fps each frame covers about 3.3% of the remaining gap. Each piece is rebuilt with
            // z 0 and its other axis 0.
            var y1 = Mathf.Lerp(top.transform.position.y, dir ? 1.8f : topStart.y, Time.deltaTime * speed);
            top.transform.SetPositionAndRotation(new Vector3(0f, y1), Quaternion.identity);

            y1 = Mathf.Lerp(bottom.transform.position.y, dir ? -0.6f : bottomStart.y, Time.deltaTime * speed);
            bottom.transform.SetPositionAndRotation(new Vector3(0f, y1), Quaternion.identity);
            

            var x1 = Mathf.Lerp(left.transform.position.x, dir ? 0f : leftStart.x, Time.deltaTime * speed);
            left.transform.SetPositionAndRotation(new Vector3(x1, 0f), Quaternion.identity);

            x1 = Mathf.Lerp(right.transform.position.x, dir ? 0f : rightStart.x, Time.deltaTime * speed);
            right.transform.SetPositionAndRotation(new Vector3(x1, 0f), Quaternion.identity);
            
            yield return null;
        }

        // Snap all four pieces to their exact targets, since the eased motion never quite arrives.
        top.transform.SetPositionAndRotation(new Vector3(0f, dir ? 1.8f : topStart.y), Quaternion.identity);
        bottom.transform.SetPositionAndRotation(new Vector3(0f, dir ? -0.6f : bottomStart.y), Quaternion.identity);
        left.transform.SetPositionAndRotation(new Vector3(dir ? 0f : leftStart.x, 0f), Quaternion.identity);
        right.transform.SetPositionAndRotation(new Vector3(dir ? 0f : rightStart.x, 0f), Quaternion.identity);
        working = false;
        // The lights turn on after either direction, undo included.
        lightBack.gameObject.SetActive(true);
        lightFront.gameObject.SetActive(true);
        if (coord != null)
        {
            coord.CompletedAction();
        }
        yield return null;
    }

    public void Assemble(bool undo = false)
    {
        if (working)
        {
            // This stops every coroutine on the component, and the pieces keep their current
            // positions as the new starting point.
            StopAllCoroutines();
            working = false;
        }

        StartCoroutine("MoveParts", undo);
    }
}
