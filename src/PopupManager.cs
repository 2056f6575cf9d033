/*
 * Shows a popup: Open hides the listed objects and shows the optional background and the panel,
 * and Close plays the optional sound and reverses each of those steps. Both methods are virtual so
 * derived popups can add to them.
 */
using UnityEngine;


public class PopupManager : MonoBehaviour {
	public GameObject background;
	public GameObject panel;

	public GameObject[] disable;
	public Sound sound;

	public virtual void Open () {
		if ((disable != null) && (disable.Length > 0)) {
			foreach (GameObject go in disable) {
				go.SetActive(false);
			}
		}

		if (background != null) {
			background.SetActive(true);
		}

		panel.SetActive(true);
	}

	public virtual void Close () {
		// The closing sound is optional, unlike the panel, which must be assigned.
		if(this.sound != null)
			this.sound.Play();

		if ((disable != null) && (disable.Length > 0)) {
			foreach (GameObject go in disable) {
				go.SetActive(true);
			}
		}
		
		if (background != null) {
			background.SetActive(false);
		}

		panel.SetActive(false);
	}
}
