/*
 * Coordinates collecting pungi pieces. collected has four slots: 0 to 2 are parts shown as they
 * are picked up, and 3 is the bucket. Pieces call Collect, and uncollected pieces glow. When all
 * four are in, the parts hide, the finished pungi appears and CompletedAction advances phase.
 * Phase 1 enables CopyCharacter on the player; phase 4 hides the pungi, plays a voice and starts
 * the glow. Phases 2 and 3 do nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PungiMaker : Coordinator {
    public PungiMaker_Piece[] piece;
    public GameObject bucket;
    public GameObject[] part;
    public GameObject pungi;
    public GameObject player;
    public ParticleSystem effect;
    public float delay = 0.5f;
    private bool[] collected = new bool[4];
    public Sounds effects;
    public Sound meeraSound;
    public Sound rajeshSound;
    private int phase = 0;
    private Color full = new Color(1f, 1f, 1f, 1f);
    public PlayScript plsc;

    /// <summary>
    /// A piece skips Glow until it has fetched its skeleton, so the first glow update waits delay
    /// seconds after Start.
    /// </summary>
    IEnumerator DelayedGlow()
    {
        yield return new WaitForSeconds(delay);
        UpdateGlow();
        yield return null;
    }

    private void UpdateGlow()
    {
        var idle = 0;
        for (int i = 0; i < piece.Length; i++)
        {
            if (piece[i] == null)
            {
                continue;
            }
            // collected is indexed by piece number, so each number must be 0 to 3.
            if (collected[piece[i].number])
            {
                piece[i].Glow(false);
            }
            else
            {
                piece[i].Glow();
                idle++;
            }
        }
    }

    public void Start()
    {
        StartCoroutine("DelayedGlow");
    }

    public bool Collected(int which)
    {
        return collected[which];
    }

    /// <summary>
    /// Returns false only when that slot was already collected; repeat pieces do nothing further.
    /// </summary>
    public bool Collect(int which)
    {
        if (collected[which])
        {
            return false;
        }
        if (which < 3)
        {
            part[which].GetComponent<SpriteRenderer>().color = full;
            part[which].SetActive(true);
            effects.Play(0);
        }
        else if (which == 3)
        {
            // Taking the bucket before all three parts only shows it and returns true without
            // marking it, so it can be collected later. With parts 0 and 1 in, a bucket click just
            // shows the bucket.
            if (!collected[0] || !collected[1] || !collected[2])
            {
                bucket.SetActive(true);
                return true;
            }
        }
        effect.Play();
        collected[which] = true;
        var count = 0;
        foreach (var item in collected)
        {
            if (item)
            {
                count++;
            }
        }
        // glow bucket
        if (count == 3)
        {
            // Since the bucket cannot be marked before the parts, a count of 3 means exactly parts
            // 0 to 2 are in.
            bucket.GetComponent<PungiMaker_Piece>().Glow();
        }
        if (count == 4)
        {
            // A count of 4 is reached once, so the pungi is finished and CompletedAction called a
            // single time.
            effects.Play(1);
            foreach (var item in part)
            {
                item.SetActive(false);
            }
            pungi.GetComponent<SpriteRenderer>().enabled = true;
            CompletedAction();
        }
        UpdateGlow();
        return true;
    }

    public override void CompletedAction()
    {
        phase++;
        if (phase == 1)
        {
            player.GetComponent<CopyCharacter>().enabled = true;
        }
        else if (phase == 4)
        {
            pungi.SetActive(false);
            if (Global.character == 0)
            {
                rajeshSound.Play();
            }
            else
            {
                meeraSound.Play();
            }
            plsc.Enhance();
        }
    }
}
