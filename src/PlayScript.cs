/*
 * Pulses the alpha of a UI image between 0 and 1 once Enhance is called. glowPhase 0 means idle, 1
 * fading in and 2 fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayScript : MonoBehaviour {
	public Sprite activeSprite;
    public UnityEngine.UI.Image glowImage;
    public float step = 0.1f;
    public float interval = 0.1f;
    private int glowPhase = 0;

    private IEnumerator Glow()
    {
        // Alpha moves by step every interval seconds, so with the defaults 0.1 and 0.1 a full fade
        // takes about 10 steps, about 1 s. Nothing in this class sets glowPhase back to 0, so the
        // pulse continues once started.
        while (glowPhase > 0)
        {
            var c = glowImage.color;
            if (glowPhase == 1)
            {
                c.a += step;
                if (c.a >= 1f)
                {
                    c.a = 1f;
                    glowPhase = 2;
                }
            }
            else
            {
                c.a -= step;
                if (c.a <= 0f)
                {
                    c.a = 0f;
                    glowPhase = 1;
                }
            }
            glowImage.color = c;
            yield return new WaitForSeconds(interval);
        }
        yield return null;
    }

    public void Enhance()
    {
        if (!enabled)
        {
            return;
        }
        // Later calls are ignored once started. If the image is inactive, the phase is still set
        // to 1 without a coroutine, and later calls will not start one either.
        if (glowPhase < 1)
        {
            glowPhase = 1;
            if (glowImage.isActiveAndEnabled)
            {
                StartCoroutine("Glow");
            }
        }
    }
}
