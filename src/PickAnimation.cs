/*
 * At start it sets the walk and platform animation names for the chosen character: character 0
 * gets the raj set and any other the meera set. It then enables each ChainableScript in then and
 * disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickAnimation : MonoBehaviour {

    public ChainableScript[] then;

	private void Start () {
        var wi = GetComponent<WalkIn>();
        var pp = GetComponent<PlataPlayer>();
        if (Global.character == 0)
        {
            wi.walk = "walk_raj";
            pp.animations = new List<string> {
                "walk_raj", "jump_raj", "glow_raj"
            };
        }
        else
        {
            wi.walk = "walk_meera";
            pp.animations = new List<string> {
                "walk_meera", "jump_meera", "glow_meera"
            };
        }

        // Null entries are skipped, and the component disables itself only when a then array is
        // assigned.
        if (then != null)
        {
            foreach (var a in then)
            {
                if (a == null)
                {
                    continue;
                }
                a.enabled = true;
            }
            enabled = false;
        }
	}
}
