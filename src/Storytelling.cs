/*
 * Shows the story text for one page in a UI Text and fades it in. The text comes from
 * Global.getText, padded to forceLines lines. With showHalves, text containing "..." is shown in
 * two steps: first up to and including the dots, then the whole text on the next Continue. Update
 * rescales the font whenever the screen size changes and raises the alpha over delay seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class Storytelling : MonoBehaviour {

	Vector2 lastScreenSize = Vector2.zero;

	public float delay = 2.0f; // how many seconds to fade in
	private bool hasFadedIn = false;
	public float fontSize = 26f;
	public int page;
	public bool showHalves = false;
	public int forceLines = 0;

	Text dialog ;

	void Awake () {
		if (dialog == null) {
			dialog = GetComponent<Text>();
			// The text starts fully transparent so that Update can fade it in.
			dialog.color = new Color (0, 0, 0, 0);
		}
	}

	// Use this for initialization
	void Start () {

		if (!Global.ready) {
			Debug.LogWarning ("Global isn't ready.");
			return;
		}

		try {
			string text = Global.getText(this.page,forceLines);
			string fullText = text;

			if (showHalves) {
				int found = text.IndexOf("...") ;
				if (found < 0) {
					fullText = text;
				} else {
					// Adding 3 keeps the dots in the first half.
					string shortText = text.Substring(0,found+3);
					if (dialog.text.CompareTo(shortText)==0) {
						fullText = text;
					} else {
						fullText = Global.checkText(shortText,forceLines);
					}
				}
			}

			// Text is written only into an empty label, so text placed there earlier is kept.
			if ((dialog.text.Length == 0) && (text.Length > 0)){
				dialog.text = fullText;
			}
		} catch {
			Debug.Log("Exception@Storytelling.Start");
		}
	}

	public void Resize() {
		dialog.fontSize = Global.calculateFontSize(fontSize);
	}

	public void SwitchTo(int page) {
		this.page = page;
		string text = Global.getText(page,forceLines);
		dialog.text = text;
	}

	public void Continue () {

		if (!Global.ready) {
			Debug.LogWarning ("Global isn't ready.");
			return;
		}

		try {
			string text = Global.getText(this.page,forceLines);
			string fullText = text;

			if (showHalves) {
				int found = text.IndexOf("...") ;
				if (found < 0) {
					fullText = text;
				} else {
					string shortText = text.Substring(0,found+3);
					string paddedText = Global.checkText(shortText,forceLines);
					// If the padded first half is already showing, the full text follows;
					// otherwise the half is shown. For "Once... then", the first call shows
					// "Once..." and the next shows everything.
					if (dialog.text == paddedText) {
						fullText = text;
					} else {
						fullText = paddedText;
					}
				}
			}			
			dialog.text = fullText;
		} catch {
			Debug.Log("Exception@Storytelling.Continue");
		}
	}

	// Update is called once per frame
	void Update () {
		Vector2 currentScreenSize = new Vector2(Screen.width, Screen.height);
		if (lastScreenSize != currentScreenSize) {
			lastScreenSize = currentScreenSize;
			Resize();
		}

		// The fade runs once; after that the alpha is left alone.
		if ((!hasFadedIn) && (dialog != null)) {
			if (dialog.color.a < 1.0f) {
				Color newColor = dialog.color;
				// The alpha rises by elapsed time over delay. With delay 2 it gains 0.5 per second
				// and reaches full after two seconds.
				newColor.a += (Time.deltaTime/delay);
				dialog.color = newColor;

				if (dialog.color.a >= 1.0f) {
					hasFadedIn = true;
				}
			}
		}
	}
}
