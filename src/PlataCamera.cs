/*
 * Follows the target horizontally until the target comes within about two camera widths of the
 * area's right edge. The result is clamped to leftLimit and rightLimit, and y and z stay at the
 * start position.
 */
using UnityEngine;

public class PlataCamera : MonoBehaviour
{
    public Transform target;
    public SpriteRenderer area;
    private Camera cam;
    private float camWidth;
    public float leftLimit, rightLimit;
    private Vector3 initial;

    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
        // Camera.rect is a normalized viewport rect, so camWidth is a fraction of the screen (1
        // for a full-screen camera), not a world width.
        camWidth = cam.rect.max.x - cam.rect.min.x;
        initial = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 coordinates = initial;

        // keep players in the middle
        if (target.position.x + camWidth / 2 < area.bounds.max.x - camWidth)
        {
            coordinates.x = target.position.x;
            // initial holds the last followed x, so the camera stays there once following stops.
            initial.x = target.position.x;
        }

        // limit camera movement
        if (coordinates.x < leftLimit)
        {
            coordinates.x = leftLimit;
        }
        else if (coordinates.x > rightLimit)
        {
            coordinates.x = rightLimit;
        }

        transform.SetPositionAndRotation(coordinates, Quaternion.identity);
    }
}
