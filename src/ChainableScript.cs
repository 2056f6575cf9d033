using UnityEngine;

/// <summary>
/// The virtual Start lets subclasses override Unity's Start.
/// </summary>
public abstract class ChainableScript : MonoBehaviour
{
    // Start is called prior the first frame
    public virtual void Start() {}
} // End of ChainableScript
