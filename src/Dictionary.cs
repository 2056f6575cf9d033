/*
 * Shows a tabbed glossary: tab labels come from Story's subject list for Global.language, and the
 * selected tab shows that subject's description. Open hides the disable objects, shows the
 * background, rebuilds the labels and forces tab 0; Close reverses the hiding. Update watches the
 * screen size and rescales fonts through Global.calculateFontSize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dictionary : MonoBehaviour
{
    public GameObject background;
    public GameObject container;
    public GameObject[] disable;
    /// <summary>
    /// Index of the shown tab; it stays -1 until the first SwitchTab.
    /// </summary>
    int current = -1;
    List<string> subjList;

    public float tabFontSize = 28f;
    public float descFontSize = 36f;
    public float subjfontSize = 44f;

    Vector2 lastScreenSize = Vector2.zero;

    public Text subject;
    public Text description;

    public GameObject[] descGO;

    public Sprite tabActive;
    public Sprite tabInactive;
    public Button[] tab;
    Text[] tabText;
    public GameObject prev;
    public GameObject next;

    public void Open(bool force = false)
    {
        if (disable != null && disable.Length > 0)
        {
            foreach (GameObject go in disable)
                go.SetActive(false);
        }
        if (background != null) background.SetActive(true);

        tabText = new Text[tab.Length];
        for(int i = 0; i < tab.Length; i++)
        {
            tabText[i] = tab[i].GetComponentInChildren<Text>();
        }

        Setup();
        SwitchTab(0, force);
        container.SetActive(true);
    }

    public void Close()
    {
        if (disable != null && disable.Length > 0)
        {
            foreach (GameObject go in disable)
                go.SetActive(true);
        }
        if (background != null) background.SetActive(false);
        container.SetActive(false);
    }

    private void Start()
    {
        //init variables

        tabText = new Text[tab.Length];
        for (int i = 0; i < tab.Length; i++)
        {
            tabText[i] = tab[i].GetComponentInChildren<Text>();
        }

        Setup();
        SwitchTab(0);
    }

    private void Update()
    {
        // Compares against the last seen size, so fonts rescale once per change, including on the
        // first frame.
        if (lastScreenSize != new Vector2(Screen.width, Screen.height))
        {
            lastScreenSize = new Vector2(Screen.width, Screen.height);
            Resize();
        }
    }

    public void Setup()
    {
        subjList = Story.listSubjects(Global.language);
        for(int i = 0; i < tab.Length; i++)
        {
            try
            {
                // Tabs beyond the subject count throw here and keep their label. For example, five
                // tabs and three subjects log warnings for items 3 and 4.
                tabText[i].text = subjList[i];
            }
            catch
            {
                Debug.LogWarning("Exception@Dictionary.Setup: No subject for item " + i);
            }
        }

        Resize();
    }

    public void Resize()
    {
        int fs = Global.calculateFontSize(tabFontSize);
        // Expects tabText to be filled, so Start and Open build it before Setup.
        foreach (Text t in tabText)
            t.fontSize = fs;

        subject.fontSize = Global.calculateFontSize(subjfontSize);
        description.fontSize = Global.calculateFontSize(descFontSize);
    }

    public void SwitchTab(int which = -1)
    {
        SwitchTab(which, false);
    }

    public void SwitchTab(int which, bool force)
    {
        if(current == which)
        {
            // force refreshes the texts of the tab already shown, which Open needs after Setup
            // reloads the subjects.
            if(force && current >= 0)
            {
                subject.text = subjList[current];
                description.text = Story.getDescription(Global.language, subjList[current]);
            }
            return;
        }
        // A tab without a subject (fewer subjects than tabs) keeps the shown one.
        if (which >= subjList.Count) return;

        if (current >= 0)
        {
            tab[current].GetComponent<Image>().sprite = tabInactive;
            // Per-tab extra objects are optional: indexes past descGO and null entries are
            // skipped.
            if (current < descGO.Length && descGO[current] != null)
                descGO[current].SetActive(false);
        }
        current = which;
        tab[current].GetComponent<Image>().sprite = tabActive;

        // prev hides on the first tab, and next hides on the last tab index rather than the last
        // subject.
        prev.SetActive(current > 0);
        next.SetActive(current < tab.Length-1);

        subject.text = subjList[current];
        description.text = Story.getDescription(Global.language, subjList[current]);

        //custom GOs for further descriptions
        if (current < descGO.Length && descGO[current] != null)
            descGO[current].SetActive(true);
    }

    public void ShiftBy(int offset = 0)
    {
        // Clamps to the tab range. For example, current 2 with offset -5 gives 0, and a target
        // equal to current changes nothing.
        int newtab = current + offset;
        if (newtab < 0) newtab = 0;
        if (newtab > tab.Length - 1) newtab = tab.Length - 1;

        SwitchTab(newtab);
    }
}
