/*
 * Drives a per-page voice recording widget. A phase counter moves between idle, recording and an
 * options panel, while the Unity microphone fills the clip of an AudioSource. Listen starts a
 * capture of fixed length along with a timer coroutine that ends it at the limit; stopping reads
 * the microphone position, and Trim cuts the clip to the samples actually written. From the
 * options panel the clip can be played, saved as a wav through RecordManager, or deleted, and each
 * of these returns to phase 0. Show decides whether a saved recording for the page replaces the
 * record button with a player.
 */
using System;
using System.IO;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/**
 * UI Element to manage Recorded phases
 * 1- Toggle Record
 * 2- Save
 * 3- Delete
 **/

public class Record : MonoBehaviour {

    public int fontSize = 26;

    // PUBLIC
    public int page;
    public GameObject button;
    public Image image;
    public GameObject options;
    public Text[] labels;
    public GameObject chapterSelection;

    public AudioMaster audioMaster;

    public Sprite recOn;
    public Sprite recOff;

    public Image playButton;
    public Sprite playOn;
    public Sprite playOff;

    /// <summary>
    /// Also passed to Microphone.Start as the clip length, so the capture buffer holds exactly this
    /// many seconds.
    /// </summary>
    public int limit = 60; // maximum length - in seconds
    public Button saveButton;   // Save status
    public Button saveText;

    // PRIVATE
    private string device;
    private int freq;
    private AudioSource asrc;

    // Specific for Storys

    public GameObject background;
    public GameObject[] disable;

    private RecordManager RM;

    /// <summary>
    /// SetPhase treats 3 as 0, so repeated NextPhase calls cycle 0, 1, 2, 0.
    /// </summary>
    private int phase; // 0- record button; 1 - recording; 2 - options visible
    private bool listening;


    IEnumerator Start() {
        if (asrc == null) {
            asrc = gameObject.GetComponent<AudioSource>();
        }
        // Resets the shared RecordManager playback and cache, so a clip loaded for an earlier page
        // is not replayed here.
        RecordManager.Clear();

        button.GetComponentInChildren<Button>().interactable = Global.canRecord;

        Show();

        yield return null;
    }
    public void Show() {

        if (Global.language == "en") {
            labels[0].text = "Listen to this recording";
            labels[1].text = "Delete this recording";
            labels[2].text = "Save this recording";
        } else if (Global.language == "pt") {
            labels[0].text = "Reproduzir gravação";
            labels[1].text = "Apagar gravação";
            labels[2].text = "Gravar gravação";
        }

        int size = Global.calculateFontSize(fontSize);


        labels[0].fontSize = size;
        labels[1].fontSize = size;
        labels[2].fontSize = size;

        Global.recall();
        if (Global.record) {
            // A wav already stored for this page in RecordManager's current folder switches the
            // widget to the player and loads it; saving is disabled because the file exists.
            if (RecordManager.Find(page)) {
                audioMaster.gameObject.SetActive(true);
                chapterSelection.SetActive(true);
                button.SetActive(false);
                options.SetActive(false);

                if (asrc == null) {
                    asrc = gameObject.AddComponent<AudioSource>();
                }
                if (RM == null) {
                    RM = gameObject.AddComponent<RecordManager>();
                }
                RM.Load(page);
                saveButton.interactable = false;
                saveText.interactable = false;
            } else {
                // No stored recording, so the player is closed and hidden and the record button is
                // shown again.
                audioMaster.Close();
                audioMaster.gameObject.SetActive(false);
                audioMaster.Set(false, true);
                chapterSelection.SetActive(false);
                button.SetActive(true);
                if (Global.canRecord == false) {
                    button.GetComponentInChildren<Button>().interactable = false;
                }
                options.SetActive(false);
                saveButton.interactable = true;
                saveText.interactable = true;
            }
        }

    }
    public void NextPhase() {
        SetPhase(-1);
    }
    /// <summary>
    /// The listening flag stops a second tap from starting a parallel attempt while the first is
    /// still waiting on the microphone.
    /// </summary>
    IEnumerator StartListening() {

        if (listening) {
            yield break;
        }
        listening = true;

        // Listen returns false when the source already holds a clip, and in that case the widget
        // jumps to the options panel.
        if (!Listen()) {

            // permission not granted.
            listening = false;

            SetPhase(2);
            yield return null;
        }

        // Waits in 0.1 s steps until the default microphone reports that it is recording, then
        // hides the options.
        while (!Microphone.IsRecording(null)) {
            yield return new WaitForSeconds(0.1f);
        }

        options.SetActive(false);
        listening = false;
        yield return null;
    }
    /// <summary>
    /// A negative argument advances the phase by one, and any other value sets it directly; the
    /// three branches below then lay out the UI for the resulting phase.
    /// </summary>
    public void SetPhase(int newPhase = -1) {

        if (newPhase < 0) {
            phase++;
        } else {
            phase = newPhase;
        }

        // OFF
        if (phase == 0 || phase == 3) {

            // Normalises the wrapped value 3 back to 0, so the next advance starts recording
            // again.
            phase = 0;

            if (background != null) {
                background.SetActive(false);
            }
            foreach (var d in disable) {
                d.SetActive(true);
            }

            options.SetActive(false);

            Global.pause = false;
            StopPlay();


        }

        // Start
        else if (phase == 1) {

            // Records only when this page has no saved file or the source has no clip; an existing
            // recording goes straight to the options.
            if (!RecordManager.Find(page) || asrc.clip == null) {
                StartCoroutine("StartListening");
            } else {
                SetPhase(2);
            }

        }

        // Options
        else if (phase == 2) {

            if (background != null) {
                background.SetActive(true);
            }
            foreach (var d in disable) {
                d.SetActive(false);
            }

            // Ends any running capture and trims the clip before the options panel lets it be
            // played or saved.
            Listen(true);

            Global.pause = true;

            options.SetActive(true);
        }



    }

    /// <summary>
    /// Length is in sample frames per channel, as returned by Microphone.GetPosition. For example,
    /// a stereo clip with length 48000 copies 96000 interleaved floats into a new clip of one
    /// second at 48 kHz. A null source, a missing clip, or a length of 0 leaves the clip untouched.
    /// </summary>
    public void Trim(AudioSource src, int length) {

        if (src == null ||
            src.clip == null ||
            length < 1) {
            return;
        }


        // Reads the whole interleaved buffer, which is limit seconds long, including the unwritten
        // tail.
        float[] sample = new float[src.clip.samples * src.clip.channels];
        src.clip.GetData(sample, 0);

        int newSamSize = length * src.clip.channels;
        float[] newSam = new float[newSamSize];
        Array.Copy(sample, newSam, newSamSize);

        // Keeps the original name, channel count and frequency, so only the duration changes.
        AudioClip newClip = AudioClip.Create(src.clip.name, length, src.clip.channels, src.clip.frequency, false);
        newClip.SetData(newSam, 0);

        src.clip = newClip;

    }
    /// <summary>
    /// Ends recording after the limit, when the microphone's buffer of limit seconds is full.
    /// </summary>
    IEnumerator RecordTillLimit(int seconds) {

        // Cancelled by name in Listen when recording is stopped earlier; otherwise it stops the
        // capture once the buffer is full.
        yield return new WaitForSeconds(seconds);

        Listen(true);

        yield return null;


    }

    //INIT
    public bool Listen(bool stop = false) {

        if (asrc == null) {
            asrc = gameObject.AddComponent<AudioSource>();
        }

        // Chooses the capture rate once and caches it. A minimum of 0 or a range that covers 48000
        // gives 48000; for example, caps of 8000 to 44100 give 44100.
        if (freq < 1) {
            int minFreq;
            int maxFreq;
            Microphone.GetDeviceCaps(device, out minFreq, out maxFreq);
            if (minFreq == 0) {
                freq = 48000;
            } else {
                if (minFreq <= 48000 && maxFreq >= 48000) {
                    freq = 48000;
                } else {
                    freq = maxFreq;

                }
            }

        }

        // The position is read before Microphone.End, so the number of samples written is still
        // available for Trim.
        if (stop) {
            image.sprite = recOff;

            StopCoroutine("StartListening");
            StopCoroutine("RecordTillLimit");
            listening = false;

            int position = Microphone.GetPosition(null);
            Microphone.End(device);
            Trim(asrc, position);

        } else {

            // A fresh capture starts only when the source has no clip. Otherwise the record timers
            // and any playback are stopped, and false is returned.
            if (asrc.clip == null) {

                image.sprite = recOn;
                // With looping off, the microphone stops writing once the clip has been filled for
                // limit seconds.
                asrc.clip = Microphone.Start(device, false, limit, freq);
                StartCoroutine("RecordTillLimit", limit); // start limit timer


                Debug.Log("Listening? " + (!stop));
                return true;
            } else {

                image.sprite = recOff;
                StopCoroutine("StartListening");
                StopCoroutine("RecordTillLimit");
                asrc.Stop();
            }

        }
        Debug.Log("Listening? false");

        return false;

    }

    /*** 2- toggle play ***/
    public void TooglePlay() {

        // Toggles playback of the recorded clip.
        if (asrc.isPlaying) {
            StopPlay();
        } else {
            StartPlay();
        }
    }

    /// <summary>
    /// Restarts the clip from the beginning and waits for its length minus one second. It then
    /// polls every 0.1 s until playback ends before restoring the play sprite; a clip shorter than
    /// a second makes polling start almost at once.
    /// </summary>
    private IEnumerator PlayTillStop() {

        if (asrc.isPlaying) {
            asrc.Stop();
        }

        asrc.Play();
        playButton.sprite = playOn;

        yield return new WaitForSeconds(asrc.clip.length - 1);
        while (true) {
            if (!asrc.isPlaying) {
                playButton.sprite = playOff;
                break;
            }
            yield return new WaitForSeconds(0.1f);

        }

        yield return null;

    }

    public void StartPlay() {
        StartCoroutine("PlayTillStop");
    }

    /// <summary>
    /// Stopping the coroutine first keeps it from resetting the sprite later on.
    /// </summary>
    public void StopPlay() {
        StopCoroutine("PlayTillStop");
        if (asrc.isPlaying) {
            asrc.Stop();
        }
        playButton.sprite = playOff;
    }

    /// <summary>
    /// Clearing the clip lets the next phase 1 start a new capture instead of jumping to the
    /// options.
    /// </summary>
    public void Delete() {
        RecordManager.Delete(page);

        if (asrc != null && asrc.clip != null) {
            asrc.clip = null;    // clear audio source
        }

        SetPhase(0);
        saveButton.interactable = true;
        saveText.interactable = true;

    }
    /// <summary>
    /// Writes the source's clip to the page's wav file in RecordManager's current folder, then
    /// returns to idle.
    /// </summary>
    public void Save() {
        RecordManager.Save(page, asrc);
        SetPhase(0);
    }
}
