/*
 * Drives a settings panel with a music toggle and a narration toggle, and applies those choices to
 * the scene's music, sound and narration components. Close and ToggleButtons show or hide the two
 * toggle images and recolor the show button, and Refresh then rebuilds the color pair from invert
 * and picks sprites from Global.music and Global.dialog. SetSounds and SetNarration write the
 * static Global flags when remember is true, then play, stop or mute each referenced component. In
 * the state array, sprites 0 and 1 mean music on and off, and sprites 2 and 3 mean narration on
 * and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioMaster : MonoBehaviour {

	Color active = new Color(241f/255f,92f/255f,86f/255f);
	Color inactive = new Color(1,1,1);

	public bool invert = false;

	public Music musi ;
	public Sound[] soun ;
	public Sounds[] souns ;

	public AudioSource narration;

	public Image button;
	public Sprite[] state;

	public Image narrationButton;

	public Image showButton;

	public void Close () {
		// Configuration Panel
		bool visible = false;

		// Select
		if (this.button != null) {
			// While the button image is enabled, Close only hides the toggles through
			// ToggleButtons if they are showing, and returns before any later step.
			if (this.button.enabled) {
				// In this case, button should act as a toggle
				if (this.button.gameObject.activeSelf) {
					ToggleButtons();
				}

				return;
			}
		}

		// Reached only when the button image component is disabled, so the toggle object is hidden
		// directly here.
		button.gameObject.SetActive(visible);

		// An enabled narration image also ends Close early, before the show button is recolored or
		// Refresh runs.
		if (this.narrationButton != null && this.narrationButton.enabled) return;
		narrationButton.gameObject.SetActive(visible);

		if (this.showButton != null && this.showButton.enabled) return;
		if (invert == true) {
			showButton.color = visible ? inactive : active;
		} else {
			showButton.color = visible ? active : inactive;
		}

		Refresh();
	}

	public void ToggleButtons() {
		// The new visibility is the opposite of the music toggle's current state, and the
		// narration toggle is set to match it.
		bool visible = !button.gameObject.activeSelf;

		button.gameObject.SetActive(visible);
		narrationButton.gameObject.SetActive(visible);
		if (invert == true) {
			showButton.color = visible ? inactive : active;
		} else {
			showButton.color = visible ? active : inactive;
		}

		Refresh();
	}

	public void Refresh () {
		// The color pair is rebuilt on each Refresh. With invert, inactive is the red tint
		// darkened by 0.3 per channel, so red 241/255 ≈ 0.945 becomes about 0.645.
		if (invert == true) {
			active = new Color(241f/255f,92f/255f,86f/255f);
			inactive   = new Color(241f/255f-0.3f,92f/255f-0.3f,86f/255f-0.3f);
		} else {
			active = new Color(1,1,1);
			inactive   = new Color(241f/255f,92f/255f,86f/255f);
		}

		
		// The show button takes the inactive color while the toggles are visible and the active
		// color while they are hidden.
		Color newColor = (button.gameObject.activeSelf) ? inactive : active ;
		if (newColor != showButton.color){
			showButton.color = newColor;
		}

		this.button.color = active;
		this.narrationButton.color = active;
		this.button.sprite = state[Global.music ? 0 : 1];
		this.narrationButton.sprite = state[Global.dialog ? 2 : 3];
	}

	/// <summary>
	/// With remember, the current music flag is saved in Global.musicMemory before SetSounds
	/// overwrites Global.music, so Global.recall can restore it later.
	/// </summary>
	public void Set(bool active, bool remember=false) {
		if (remember == true) Global.musicMemory = Global.music;
		SetSounds(active, true);
	}

	public void Reset() {
		SetSounds(Global.music,true);
		SetNarration(Global.dialog,true);
	}

	/// <summary>
	/// Null entries in either sound array are logged and skipped rather than stopping the loop.
	/// </summary>
	public void SetSounds (bool active, bool remember = true) {
		if (remember) Global.music = active;

		if (musi != null) {
			if (active) {
				musi.Play();
			} else {
				musi.Stop();
			}
		}
		
		if (soun != null) {
			foreach (Sound s in soun) {
				if (s != null) {
					s.Mute(!active);
				} else {
					Debug.Log("AudioMaster.SetSounds: Undefined Sound");
				}
			}
		}

		if (souns != null) {
			foreach (Sounds s in souns) {
				if (s != null) {
					s.Mute(!active);
				} else {
					Debug.Log("AudioMaster.SetSounds: Undefined Sounds");
				}
			}
		}

		// The sprite follows Global.music, not active, so a call with remember false mutes the
		// audio but leaves the sprite showing the stored preference.
		this.button.sprite = state[Global.music ? 0 : 1];
    }

	public void SetNarration (bool active, bool remember = true) {
		if (remember) Global.dialog = active;

		// In record mode the scene's narration source stays muted, and the RecordManager reloads
		// or silences the recorded narration instead.
		if (Global.record == true) {
			if (this.narration != null) {
				this.narration.mute = true;
			}

			if (Global.rm != null) {
				if (active) {
					Global.rm.Reload();
				} else {
					Global.rm.Silence();
				}
			}
		} else {
			if (this.narration != null) {
				this.narration.mute = !active;
			}
		}

		this.narrationButton.sprite = state[Global.dialog ? 2 : 3];
	}

	public void Start () {
		this.Refresh();
	}

	public void Toggle () {
		this.Set(!Global.music);
	}

	public void ToggleNarration () {
		SetNarration(!Global.dialog);
	}
}
