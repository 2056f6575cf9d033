/*
 * Per-scene page controller. It registers itself as Global.page, plays the dialog clip for the
 * current language and character, and slowly fades child UI images after a delay. It also quits on
 * Escape and sends the home, previous and next buttons through the Preloader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


public class Page : MonoBehaviour {
    public float delay = 2f;
    private float start;
    public string HomeScene = "Home";
    public string PreviousScene = "";
    public string NextScene = "";

    Image[] buttons;
    /// <summary>
    /// tracks is indexed first by language id, then by character.
    /// </summary>
    [System.Serializable]
    public struct Dialog
    {
        [SerializeField] public string language;
        [SerializeField] public AudioClip[] character;
    }

    private AudioSource asrc;
    public AudioMaster auma;
    public Preloader pl;

    public bool silence = false;
    public Dialog[] tracks;

    IEnumerator PlayTrackAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayTrack();
        yield return null;
    }

    // Use this for initialization
    public void Start () {
        // Images are collected once here, so images added later are not faded.
        buttons = GetComponentsInChildren<Image>();
        asrc = GetComponent<AudioSource>();
        // Stop anything the AudioSource began on its own before deciding whether to play.
        asrc.Stop();

        start = Time.time;
        Global.page = this;
        if (!silence)
        {
            if (auma != null)
            {
                auma.Reset();
            }
            // In record mode the track is not started automatically.
            if (!Global.record)
            {
                PlayTrack();
            }
        }
        // toggle the page, so that its animator() starts
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        // Starting delay seconds after Start, each image's alpha drops by 0.1 per second while it
        // is above 0.5. An image at alpha 1 takes about 5 s to reach 0.5. Destroyed images and
        // those tagged Finish are skipped.
        if (buttons != null && Time.time > start + delay)
        {
            foreach (var a in buttons)
            {
                if (a == null || a.CompareTag("Finish"))
                {
                    continue;
                }
                var c = a.color;
                if (c.a > 0.5f)
                {
                    c.a -= 0.1f * Time.deltaTime;
                    a.color = c;
                }
            }
        }
    }

    public void HomePage()
    {
        // An empty scene name logs a warning instead of switching. Home uses SwitchWithNoise
        // without Global.PlaySound, unlike previous and next.
        if (HomeScene.Length > 0)
        {
            pl.SwitchWithNoise(HomeScene);
        }
        else
        {
            Debug.LogWarning("Warning@Page.HomePage: HomeScene wasn't defined.");
        }
    }

    public void PrevPage()
    {
        Global.PlaySound();
        if (PreviousScene.Length > 0)
        {
            pl.SwitchTo(PreviousScene);
        }
        else
        {
            Debug.LogWarning("Warning@Page.PrevPage: PreviousScene wasn't defined.");
        }
    }

    public void NextPage()
    {
        Global.PlaySound();
        if (NextScene.Length > 0)
        {
            pl.SwitchTo(NextScene);
        }
        else
        {
            Debug.LogWarning("Warning@Page.NextPage: NextScene wasn't defined.");
        }
    }

    public void PlayTrack()
    {
        // With dialog turned off globally, nothing plays.
        if (!Global.dialog)
        {
            return;
        }
        var c = Global.character;
        var l = Global.GetLanguageId();
        // Both indices must be in range. With two languages, l = 2 plays nothing and the current
        // clip stays assigned.
        if (tracks != null && c >= 0 && l >= 0 && l < tracks.Length && c < tracks[l].character.Length)
        {
            asrc.clip = tracks[l].character[c];
            asrc.mute = false;
            asrc.Play();
        }
    }

    public void StopTrack()
    {
        asrc.Stop();
    }
}
