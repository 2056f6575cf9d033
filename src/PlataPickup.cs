/*
 * Bobs the object by wobble units around its starting height along a sine of time. It pulses the
 * optional glow's alpha between 0 and 1 with the same random phase.
 */
using UnityEngine;

public class PlataPickup : MonoBehaviour
{
    public float wobble = 1f;

    public SpriteRenderer glow;

    private Transform tran;
    private float center;
    private float shift;

    private void Start()
    {
        tran = transform;
        center = tran.position.y;
        // Random phase from 0 to 10 seconds per pickup.
        shift = Random.value * 10;
    }

    private void Update()
    {
        Vector3 pos = tran.position;
        pos.y = center + wobble * Mathf.Sin(Time.time + shift);
        tran.SetPositionAndRotation(pos, Quaternion.identity);

        if (glow)
        {
            Color c = glow.color;
            c.a = Mathf.Abs(Mathf.Sin(Time.time + shift));
            glow.color = c;
        }
    }
}
