/*
 * Settings panel that shows and edits the Global dialog, music and language flags. Open syncs the
 * icons and language highlights from the current values before showing the panel. Each toggle
 * flips its flag and swaps the sprite, and a real language change reloads the storyteller's
 * current page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialog : MonoBehaviour {

    public GameObject panel;

    public Image imgDial;
    public Sprite[] dialog;

    public Image imgMusi;
    public Sprite[] music;

    public Image[] langs;

    public Storytelling teller;
    /// <summary>
    /// Highlight colours for the language entries; langs[0] is Portuguese and langs[1] is English.
    /// </summary>
    private Color active = new Color(241f / 255f, 92f / 255f, 86f / 255f);
    private Color inactive = new Color(237f / 255f, 176f / 255f, 111f / 255f);

    public void Open() {
        // Sprite index 0 shows the flag as on and 1 as off.
        imgDial.sprite = dialog[Global.dialog ? 0 : 1];
        imgMusi.sprite = music[Global.music ? 0 : 1];

        if (Global.language == "pt") {
            langs[0].color = active;
            langs[1].color = inactive;
        } else {
            langs[0].color = inactive;
            langs[1].color = active;
        }

        panel.SetActive(true);
    }

    public void Close() {
        panel.SetActive(false);
    }

    public void Toggle() {
        panel.SetActive(!panel.activeSelf);
    }

    /// <summary>
    /// 0 selects Portuguese and 1 selects English; any other value leaves the language and
    /// highlights unchanged and skips the reload.
    /// </summary>
    public void SetLanguage(int which) {
        string old = Global.language;

        if (which == 0) {
            Global.language = "pt";
            langs[0].color = active;
            langs[1].color = inactive;
        } else if (which == 1) {
            Global.language = "en";
            langs[0].color = inactive;
            langs[1].color = active;
        }

        // Checks if language was changed in a history
        if (teller != null && old != Global.language) {
            teller.SwitchTo(teller.page);
        }
    }

    public void ToggleDialog() {
        Global.dialog = !Global.dialog;
        if (Global.dialog) {
            imgDial.sprite = dialog[0];
        } else {
            imgDial.sprite = dialog[1];
        }
    }

    public void ToggleMusic() {
        Global.music = !Global.music;
        if (Global.music) {
            imgMusi.sprite = music[0];
        } else {
            imgMusi.sprite = music[1];
        }
    }
}
