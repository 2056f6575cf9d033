/*
 * Polls the particle system every half second once enabled and, when it and its children hold no
 * live particles, deactivates or destroys the whole game object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Started on each enable, so an object that was only deactivated is watched again when it
        // is reused.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        while(ps != null)
        {
            yield return new WaitForSeconds(0.5f);

            if(!ps.IsAlive(true))
            {
                if(OnlyDeactivate)
                    gameObject.SetActive(false);
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
