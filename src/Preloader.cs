/*
 * Loads scenes asynchronously behind a loading screen. AsyncLoader hides the disable objects,
 * shows the enable objects, then loads the scene in Single mode. SwitchTo stops running
 * coroutines, spins enable[0] as an activity indicator, and silences music and narration through
 * AudioMaster before loading. Start loads nextScene by itself when a name is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour {

	public string nextScene = "";
	public GameObject[] enable;
	public GameObject[] disable;

	/// <summary>
	/// Turns per second for the indicator: -1/4 rotates it -90 degrees per second, one full turn
	/// every four seconds.
	/// </summary>
	public static float rps = -1f/4f;
	private AsyncOperation asop;
	public AudioMaster auma;

	public void Start () {
		if (this.nextScene.Length > 0) {
			StartCoroutine(AsyncLoader(this.nextScene));
		}

		AudioListener.pause = false;
	}

	public IEnumerator AsyncLoader(string name) {
		foreach (GameObject go in disable) {
			if (go != null) {
				go.SetActive(false);
			}
		}

		foreach (GameObject go in enable) {
			go.SetActive(true);
		}

		asop = SceneManager.LoadSceneAsync(name,LoadSceneMode.Single);
		asop.allowSceneActivation = true;
		
		// Progress stops at 0.9 while a load waits for activation; with activation allowed, the
		// final yield waits for the scene switch.
		while (asop.progress < 0.9f) {
			yield return null;
		}
		
		yield return asop;
	}

	public void SwitchWithNoise(string scene) {
		// Passing a null clip replays the sound clip already loaded in Global.
		Global.PlaySound(null,false);
		this.SwitchTo(scene);
	}

	public void SwitchTo(string scene) {
		this.StopAllCoroutines();
		StartCoroutine(Rotate());
		// Passing remember as false silences audio for the load without changing the Global
		// preferences that the next scene reads.
		auma.SetSounds(false,false);
		auma.SetNarration(false,false);
		StartCoroutine(AsyncLoader(scene));
	}

	IEnumerator Rotate () {
		while (true) {
			this.enable[0].transform.Rotate(0,0,rps*360*Time.deltaTime);
			yield return null;
		}
	}
}
