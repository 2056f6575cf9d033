/*
 * Sets the shared music volume on Start and plays its clip through Global's music source; Stop
 * also clears the shared clip.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public AudioClip clip;
	public bool loop = true;
	public float volume = 0.2f;

	public void Start () {
		Global.SetVolume(volume,true);
		Play();
	}

	public void Play () {
		Global.PlayMusic(this.clip,this.loop);
	}

	public void Stop () {
		Global.StopMusic();
	}
}
