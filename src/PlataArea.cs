/*
 * Forwards this object's 2D collisions and triggers to the JumpingWalker. Trigger calls pass this
 * GameObject, so the walker reads its tag and can deactivate it.
 */
using UnityEngine;

public class PlataArea : MonoBehaviour
{
    public JumpingWalker coord;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        coord.CollisionStart(collision);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        coord.CollisionEnd(collision);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        coord.CollisionStart(collision, gameObject);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        coord.CollisionEnd(collision, gameObject);
    }
}
