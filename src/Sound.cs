/*
 * Plays one clip through an AudioSource created in Start, but only while Global.music is on and
 * the object is active. With autoPlay set, the clip starts at once, and unmuting restarts it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class Sound : MonoBehaviour {

    private AudioSource asrc;
    public AudioClip clip;
    public bool loop;
    public bool mute;
    public float volume = 0.4f;
    public bool autoPlay;

    public bool isPlaying {
        get { return asrc != null && asrc.isPlaying; }
    }

    public void Start() {
        asrc = gameObject.AddComponent<AudioSource>();
        asrc.playOnAwake = autoPlay;

        if (autoPlay) {
            Play();
        }
        asrc.volume = volume;
    }

    //Plays the clip
    public void Play() {

        // Does nothing before Start has created the source, or while this object itself is
        // inactive.
        if (asrc == null || !asrc.gameObject.activeSelf) {

            return;
        }

        if (!Global.music) {
            return;
        }

        if (asrc == null) {
            asrc = gameObject.AddComponent<AudioSource>();
            asrc.playOnAwake = autoPlay;
            asrc.volume = volume;
        }

        if (clip == null) {
            Debug.LogWarning("Missing@Sound.Play");
            return;
        }

        asrc.clip = clip;
        asrc.loop = loop;

        // Stops first, so a repeated call restarts the clip from the beginning.
        if (asrc.isPlaying) {
            asrc.Stop();
        }

        asrc.Play();

    }

    /// <summary>
    /// Muting stops playback. Unmuting replays only sources set to autoPlay. The flag is copied to
    /// the source in both cases.
    /// </summary>
    public void Mute(bool state) {
        mute = state;

        if (asrc != null) {
            if (mute) {
                asrc.Stop();
            } else if (autoPlay) {
                Play();
            }

            asrc.mute = mute;
        }

    }

}
