/*
 * Click target that asks its Coordinator to start action 3 unless the game is paused.
 */
using UnityEngine;

public class P9_Jutti : MonoBehaviour {
    public Coordinator coord;
    // Use this for initialization
    public void Start () {
		
	}
    public void OnMouseDown()
    {
        if (!Global.pause)
        {
            coord.StartAction(3);
        }
    }
}
