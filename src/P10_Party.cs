/*
 * Coordinator that assembles the palace at Start and counts CompletedAction calls, one of which
 * comes from the palace when its motion ends. On the second call it starts the party: animals act,
 * show their renderers and play particles, and the player is revealed, placed at (0.5, -1.5) and
 * set dancing. Sounds are chosen by Global.character, and the PlayScript glow begins 14 s later.
 * Every other call only increments the counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class P10_Party : Coordinator {
    public P10_Palace palace;
    public GameObject[] animal;
    public Character player;
    public Sound hatiSound;
    public Sound khaliSound;
    public Sounds playerSound;
    public PlayScript plsc;
    private int completed = 0;

    private void Start()
    {
        palace.Assemble();
    }

    /// <summary>
    /// Waits after seconds, then plays that index of playerSound.
    /// </summary>
    IEnumerator PlayerPlaySound(int which, float after)
    {
        yield return new WaitForSeconds(after);
        playerSound.Play(which);
        yield return null;
    }
    IEnumerator GlowAfter(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        plsc.Enhance();
        yield return null;
    }
    public override void CompletedAction()
    {
        completed++;
        if (completed == 2)
        {
            if (Mathf.Abs(-1.8f - player.transform.position.x) < 0.1f)
            {
                player.transform.SetPositionAndRotation(new Vector3(-1.8f, -2.92f), Quaternion.identity);
            }

            foreach (var a in animal)
            {
                a.GetComponent<ActorAnimation>().Act(3, true, true);
                a.GetComponent<MeshRenderer>().enabled = true;
                a.GetComponentInChildren<ParticleSystem>().Play();
            }

            player.GetComponentInChildren<MeshRenderer>().enabled = true;
            // Passing true includes inactive children, so particle objects that start disabled are
            // found and activated.
            foreach (var item in player.GetComponentsInChildren<ParticleSystem>(true))
            {
                item.gameObject.SetActive(true);
            }
            player.ActNow(4, true, false);

            player.transform.SetPositionAndRotation(new Vector3(0.5f, -1.5f), Quaternion.identity);
            player.Dance(false, true);
            
            foreach (var a in animal)
            {
                a.GetComponent<SkeletonAnimation>().gameObject.SetActive(true);
            }
            player.gameObject.SetActive(true);
            hatiSound.Play();
            khaliSound.Play();

            // Character 0 hears clip 0 now and clip 1 after 12 s; any other character hears clip 2
            // only.
            if (Global.character == 0)
            {
                playerSound.Play(0);
                StartCoroutine(PlayerPlaySound(1, 12f));
            }
            else
            {
                playerSound.Play(2);
            }
            StartCoroutine(GlowAfter(14f));
        }
    }
}
