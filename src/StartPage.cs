/*
 * Start page for choosing a character, dialog on or off, language (pt or en) and a narration slot
 * before switching to Page1. Open shows the page, hides the disable objects and syncs each control
 * with Global state through ChooseCharacter, SetDialog, SetLanguage and SetNarration; Close
 * reverses the visibility. Slot 0 is the narrator, and slots 1 and up map to
 * Global.userNarration[i - 1] recordings, which can be named, deleted after confirmation or
 * checked by Play. Update resizes the narration button fonts when the screen size changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPage : MonoBehaviour
{
    public float fontSize = 26f;

    public Preloader pl;
    public GameObject container;
    public GameObject background;
    public GameObject[] disable;
    public GameObject confirm;
    public GameObject startPanel;
    public Image[] character;
    public GameObject narrationGroup;
    public ImageButton dialog;
    public Image[] language;
    public ImageButton[] narration;
    public Text[] label;
    /// <summary>
    /// The slot awaiting delete confirmation; CloseConfirmation removes userNarration[targetPage -
    /// 1], so it must be 1 or more.
    /// </summary>
    public int targetPage;
    /// <summary>
    /// The selected slot; Play only handles a recording when it is above 0.
    /// </summary>
    public int currentNarration = -1;

    /// <summary>
    /// Starts at zero, so the first Update always runs Resize.
    /// </summary>
    private Vector2 lastScreenSize = Vector2.zero;
    private Color visible = new Color(1f, 1f, 1f, 1f),    semi = new Color(1f, 1f, 1f, 0.5f),
                  invisible = new Color(1f, 1f, 1f, 0f);
    private Color active = new Color(243f / 255f, 216f / 255f, 143f / 255f);
    private Color inactive = new Color(241f / 255f, 92f / 255f, 86f / 255f);

    [HideInInspector]
    public int selectedCharacter = -1;

    /// <summary>
    /// Writes fixed pt or en strings, and any other value changes nothing. label needs six entries
    /// and narration four; slots 1 to 3 only get placeholder text.
    /// </summary>
    public void UpdateLabels(string value)
    {
        if (value == "pt")
        {
            label[0].text = "Personagem";
            label[1].text = "Áudio";
            label[2].text = "Texto";
            label[3].text = "Tem a certeza que quer\r\napagar a gravação ?";
            label[4].text = "sim";
            label[5].text = "não";
            narration[0].text.text = "Narrador";
            narration[1].placeholder.text = "Criar Gravação";
            narration[2].placeholder.text = "Criar Gravação";
            narration[3].placeholder.text = "Criar Gravação";
        }
        else if (value == "en")
        {
            label[0].text = "Character";
            label[1].text = "Audio";
            label[2].text = "Text";
            label[3].text = "Are you sure you want to delete\r\nthis recording ?";
            label[4].text = "yes";
            label[5].text = "no";
            narration[0].text.text = "Narrator";
            narration[1].placeholder.text = "New Recording";
            narration[2].placeholder.text = "New Recording";
            narration[3].placeholder.text = "New Recording";
        }
    }

    public void Open(int who = -1)
    {
        if (background != null)
        {
            background.SetActive(true);
        }
        if (disable != null)
        {
            foreach (GameObject go in disable)
            {
                go.SetActive(false);
            }
        }
        // Labels are written here because SetLanguage relabels only when the language changes.
        UpdateLabels(Global.language);
        ChooseCharacter(who);
        // A -1 argument makes each setter reapply the stored Global value.
        SetDialog(-1);
        SetLanguage();
        SetNarration(-1);
        int size = Global.calculateFontSize(fontSize);
        // The confirmation texts are sized here; Resize only covers the narration buttons.
        label[3].fontSize = size;
        label[4].fontSize = size;
        label[5].fontSize = size;
        container.SetActive(true);
    }

    public void Close()
    {
        if (background != null)
        {
            background.SetActive(false);
        }
        if (disable != null)
        {
            foreach (GameObject go in disable)
            {
                go.SetActive(true);
            }
        }
        GetComponent<Sound>().Play();
        container.SetActive(false);
    }

    /// <summary>
    /// A negative who keeps Global.character; any other value becomes the global choice. The chosen
    /// portrait is opaque and the rest fully transparent.
    /// </summary>
    public void ChooseCharacter(int who = -1)
    {
        if (who < 0)
        {
            who = Global.character;
        }
        else if (who != Global.character)
        {
            Global.character = who;
        }

        for (int i = 0; i < character.Length; i++)
        {
            character[i].color = (i == who) ? visible : invisible;
        }

        selectedCharacter = who;
    }

    /// <summary>
    /// value -1 keeps Global.dialog, -2 toggles it, 0 turns it off and any other number turns it
    /// on. Turning it off also clears Global.record.
    /// </summary>
    public void SetDialog(int value = -1)
    {
        bool newVal = false;
        if (value == -1)
        {
            newVal = Global.dialog;
        }
        else if (value == -2)
        {
            newVal = !Global.dialog;
        }
        else
        {
            newVal = value != 0;
        }

        if (newVal != Global.dialog)
        {
            Global.dialog = newVal;
            if (!newVal)
            {
                Global.record = false;
            }
        }

        // The start panel is hidden only when dialog is on and the selected record slot's text is
        // empty.
        if (newVal == false || Global.currentRecord < 0)
        {
            startPanel.SetActive(true);
        }
        else
        {
            startPanel.SetActive(narration[Global.currentRecord].text.text.Length > 0);
        }
        narrationGroup.SetActive(newVal);
        dialog.image.sprite = newVal ? dialog.active : dialog.inactive;
        dialog.image.gameObject.SetActive(false);
        dialog.image.gameObject.SetActive(true);
    }

    /// <summary>
    /// A null or empty value uses Global.language. The chosen flag is opaque and the other half
    /// transparent, and a value other than pt or en leaves both half transparent.
    /// </summary>
    public void SetLanguage(string value = "")
    {
        if (value == null || value.Length == 0)
        {
            value = Global.language;
        }

        language[0].color = value == "pt" ? visible : semi;
        language[1].color = value == "en" ? visible : semi;
        if (value != Global.language)
        {
            Global.language = value;
            UpdateLabels(value);
        }
    }

    /// <summary>
    /// A negative value restores the slot from Global.currentRecord, or uses 0 when that is not
    /// above 0. For example, currentRecord 2 gives slot 2 with recording on. Slot 0 turns recording
    /// off and sets currentRecord to -1 but leaves currentNarration unchanged. A positive slot
    /// turns recording on and shows the start panel only if its field has text.
    /// </summary>
    public void SetNarration(int value = -1)
    {
        if (value < 0)
        {
            if (Global.currentRecord > 0)
            {
                currentNarration = Global.currentRecord;
            }
            else
            {
                currentNarration = 0;
            }
            value = currentNarration;
        }
        else if(value > 0)
        {
            currentNarration = value;
        }

        // Narrations are reloaded before the loop reads Global.userNarration.
        Global.LoadNarrations();
        if (value == 0)
        {
            Global.record = false;
            startPanel.SetActive(true);
            Global.currentRecord = -1;
        }
        else if (value > 0)
        {
            Global.record = true;
            startPanel.SetActive(narration[value].text.text.Length > 0);
        }

        for (int i = 0; i < narration.Length; i++)
        {
            ImageButton btn = narration[i];
            btn.image.sprite = i == value ? btn.active : btn.inactive;
            btn.text.color = i == value ? active : inactive;
            if (btn.placeholder != null)
            {
                btn.placeholder.color = i == value ? active : inactive;
            }

            // Slot 0 is the narrator and only gets its colors set.
            if (i <= 0)
            {
                continue;
            }

            string recordName = "";
            // Slot i reads userNarration[i - 1]; a null or empty list leaves the name empty.
            if (Global.userNarration != null && Global.userNarration.Count > 0
                && Global.userNarration[i - 1] != null
                && Global.userNarration[i - 1].name != null)
            {
                recordName = Global.userNarration[i - 1].name;
            }
            if (recordName != null && recordName.Length > 0)
            {
                InputField inf = btn.image.GetComponent<InputField>();
                inf.enabled = false;
                // The first character of a stored name is dropped for display, since Play prefixes
                // the slot number. A named slot's field is locked and its delete button enabled.
                inf.text = recordName.Substring(1);
                btn.delete.interactable = true;
            }
            else if(btn.delete != null)
            {
                InputField inf = btn.image.GetComponent<InputField>();
                inf.enabled = true;
                inf.text = "";
                btn.delete.interactable = false;
            }
        }
    }

    public void OpenConfirmation(int target)
    {
        targetPage = target;
        confirm.SetActive(true);
    }

    /// <summary>
    /// Accepting deletes the folder of the targetPage recording and falls back to the narrator; the
    /// dialog closes in both cases.
    /// </summary>
    public void CloseConfirmation(bool accept = false)
    {
        if (accept == true)
        {
            RecordManager.DeleteFolder(Global.userNarration[targetPage - 1].name);
            SetNarration(0);
            startPanel.SetActive(true);
        }
        confirm.SetActive(false);
    }

    public void Play()
    {
        if(Global.record && currentNarration > 0)
        {
            // Any exception here, such as indexing past userNarration or a null name, turns
            // recording off. Page1 still loads afterwards.
            try
            {
                string recordName = Global.userNarration[currentNarration - 1].name;
                if (recordName.Length < 1)
                {
                    // Example: slot 2 and typed text "Story" give "2Story".
                    recordName = currentNarration.ToString() + narration[currentNarration].image.GetComponent<InputField>().text;
                }
                // currentRecord points at the slot only if RecordManager.Check returns true for
                // the name.
                if (RecordManager.Check(recordName))
                {
                    Global.currentRecord = currentNarration;
                }
            }
            catch
            {
                Global.record = false;
            }
        }

        pl.SwitchWithNoise("Page1");
    }

    /// <summary>
    /// Shows the start panel only while the edited field has text.
    /// </summary>
    public void ChangeText(InputField field)
    {
        if (field != null)
        {
            startPanel.SetActive(field.text.Length > 0);
        }
    }

    /// <summary>
    /// Finishing an edit with an empty field switches back to the narrator slot.
    /// </summary>
    public void ChangeEndText(InputField field)
    {
        if (field != null)
        {
            if (field.text.Length < 1)
            {
                SetNarration(0);
            }
        }
    }

    public void Resize()
    {
        int size = Global.calculateFontSize(fontSize);
        foreach (ImageButton btn in narration)
        {
            btn.text.fontSize = size;
            if (btn.placeholder != null)
            {
                btn.placeholder.fontSize = size;
            }
        }
    }

    private void Update()
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        if (lastScreenSize != screenSize)
        {
            lastScreenSize = screenSize;
            Resize();
        }
    }

    /// <summary>
    /// One selectable option. image shows the active or inactive sprite, text and the optional
    /// placeholder take the active or inactive color, and delete may be null.
    /// </summary>
    [System.Serializable]
    public class ImageButton
    {
        public Image image;
        public Text text;
        public Text placeholder;
        public Sprite active;
        public Sprite inactive;
        public Button delete;
    }
}
