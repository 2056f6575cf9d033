/*
 * Forwards a mouse click on this object to the coordinator as StartAction(option), unless the game
 * is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInteraction : MonoBehaviour
{
    public Coordinator coord;
    public int option = 0;

    public void OnMouseDown()
    {
        if (coord && !Global.pause)
        {
            coord.StartAction(option);
        }
    }

    public void Update()
    {
    }
}
