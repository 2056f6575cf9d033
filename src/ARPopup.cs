/*
 * Fills up to four text slots from the Story.experience entry for the current language, sizes them
 * through Global.calculateFontSize and tints images red while open. A special popup opens itself
 * in Start. Open and Close both finish by calling the PopupManager version.
 */
using UnityEngine;
using UnityEngine.UI;

public class ARPopup : PopupManager
{
    public Text[] text;
    public Image[] paint;
    public bool special = false;
    public float bigFontSize = 26f;
    public float smallFontSize = 16f;
    public float tinyFontSize = 8f;

    public void Start()
    {
        if (special)
        {
            Open();
        }
    }

    public override void Open() {
        
        // Any text slot may be left empty, but the text array needs at least four entries.
        string[] all = Story.experience[Global.language];
        if (text[0] != null) {
            text[0].text = all[0];
        }
        if (text[1] != null) {
            text[1].text = all[1];
        }
        if (text[2] != null) {
            text[2].text = all[2];
        }
        if (text[3] != null)
        {
            text[3].text = all[4];
        }
        if (text[0] != null)
        {
            text[0].fontSize = Global.calculateFontSize(bigFontSize);
        }
        int size = Global.calculateFontSize(smallFontSize);
        if (text[1] != null)
        {
            text[1].fontSize = size;
        }
        if (text[2] != null)
        {
            text[2].fontSize = size;
        }
        size = Global.calculateFontSize(tinyFontSize);
        if (text[3] != null)
        {
            text[3].fontSize = size;
        }

        foreach (Image img in paint)
        {
            // Images whose own object carries an AudioMaster keep their color.
            if (img.gameObject.GetComponent<AudioMaster>() == null)
            {
                img.color = Color.red;
            }
        }

        base.Open();
    }

    public override void Close() {
        foreach (Image img in paint)
        {
            // Close looks for AudioMaster on the image's parent. If one is found, invert is
            // cleared and it is refreshed; otherwise the image goes back to white.
            GameObject parent = img.transform.parent.gameObject;
            AudioMaster am = parent.GetComponent<AudioMaster>();
            if (am != null)
            {
                am.invert = false;
                am.Refresh();
            }
            else
            {
                img.color = Color.white;
            }
        }

        base.Close();
    }
}
