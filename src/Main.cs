/*
 * Shows the executing assembly's version in VersionLabel and quits when Escape is pressed, which
 * in Unity is also the Android back button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    public GameObject menu;
    public SettingsDialog settings;
    public GameObject[] background, popup;
    public Text VersionLabel;

    public void Start()
    {
        VersionLabel.text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
    }
}
