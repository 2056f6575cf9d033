/*
 * Opens the given URL with Application.OpenURL.
 */
using UnityEngine;

public class Link : MonoBehaviour {
	public void Open (string url) {
		Application.OpenURL(url);
	}
}
