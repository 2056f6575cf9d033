/*
 * Base for receivers of action start and completion signals. Unless overridden, both hooks only
 * log a warning naming the concrete type.
 */
using UnityEngine;

public abstract class Coordinator : MonoBehaviour
{
    public virtual void StartAction(int which = -1)
    {
        Debug.LogWarningFormat("Warning@{0}.StartAction: Method not overriden.", GetType().Name);
    }

    public virtual void CompletedAction()
    {
        Debug.LogWarningFormat("Warning@{0}.CompletedAction: Method not overriden.", GetType().Name);
    }
}
