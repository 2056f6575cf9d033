/*
 * Holds several clips for one AudioSource that is created when first needed. Play picks a clip by
 * index and PlayRandom picks one at random; both stop the current clip first and do nothing while
 * Global.music is off.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class Sounds : MonoBehaviour {

    private AudioSource asrc;
    public AudioClip[] clip;
    public bool loop;
    public bool mute;
    public float volume = 0.4f;

    public void Start() {
        asrc = gameObject.AddComponent<AudioSource>();
        asrc.playOnAwake = false;
        asrc.volume = volume;
    }

    //Plays the given clip
    public void Play(int which = 0) {

        // A source created here keeps the default volume, unlike the ones created in Start and
        // PlayRandom.
        if (asrc == null) {
            asrc = gameObject.AddComponent<AudioSource>();
            asrc.playOnAwake = false;
        }

        if (!Global.music) {
            return;
        }

        if (clip == null) {
            Debug.LogWarning("Missing@Sounds.Play");
            return;
        }

        // Which indexes the array directly and defaults to the first clip.
        asrc.clip = clip[which];
        asrc.loop = loop;

        if (asrc.isPlaying) {
            asrc.Stop();
        }

        asrc.Play();

    }

    public void PlayRandom(bool loop = false) {
        if (asrc == null) {
            asrc = gameObject.AddComponent<AudioSource>();
            asrc.playOnAwake = false;
            asrc.volume = volume;
        }

        // Unlike Play, this also respects the mute flag.
        if (!Global.music || mute) {
            return;
        }

        if (clip == null) {
            Debug.LogWarning("Missing@Sounds.PlayRandom");
            return;
        }

        // The integer upper bound is exclusive, so with 3 clips the pick is 0, 1 or 2.
        int number = UnityEngine.Random.Range(0, clip.Length);
        asrc.clip = clip[number];
        // The loop argument overrides the loop field for this call only.
        asrc.loop = loop;

        if (asrc.isPlaying) {
            asrc.Stop();
        }

        asrc.Play();

    }

    /// <summary>
    /// Always stops the current sound, even when unmuting; nothing restarts automatically.
    /// </summary>
    public void Mute(bool state) {
        mute = state;

        if (asrc != null) {

            asrc.Stop();
            asrc.mute = mute;

        }

    }

}
