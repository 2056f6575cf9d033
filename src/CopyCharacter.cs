/*
 * Polls every 0.01 seconds until Global.getModel returns a model, then clones it under this object
 * with the chosen animation and visibility. It then notifies the coordinator, enables the chained
 * scripts and disables itself. A nonzero option is passed to a Character on the same object.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CopyCharacter : MonoBehaviour
{
    public string action = "idle";
    public ChainableScript[] then;
    public Coordinator coord;
    public bool loop;
    public int option = 0;
    public bool hide;

    IEnumerator Start()
    {
        GameObject model = null;
        while(model == null)
        {
            model = Global.getModel();
            yield return new WaitForSeconds(0.01f);
        }
        var copy = Instantiate(model, transform);
        copy.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, action, loop);

        copy.GetComponent<MeshRenderer>().enabled = !hide;

        if (coord != null) coord.CompletedAction();

        if (then != null)
        {
            foreach (ChainableScript c in then)
            {
                if (c == null) continue;

                c.enabled = true;
            }
            enabled = false;
        }

        //set options for clicked chars
        if(option != 0)
        {
            Character c = gameObject.GetComponent<Character>();
            if (c != null) c.option = option;
        }
    }
}
