/*
 * Forwards StartAction to the start page, using Global.character when no index is given;
 * completion is ignored.
 */
using UnityEngine;

public class MenuCoordinator : Coordinator
{
    public StartPage stpa;

    public override void StartAction(int which = -1)
    {
        stpa.Open(which < 0 ? Global.character : which);
    }

    public override void CompletedAction()
    {
    }
}
