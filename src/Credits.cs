/*
 * Gives the first half of the labels the big font and the rest the small one, then fills the first
 * three labels with credits text for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
    public float bigFont = 22f;
    public float smallFont = 18f;
    public Text[] labels;

    void Start()
    {
        int big = Global.calculateFontSize(bigFont);
        int small = Global.calculateFontSize(smallFont);
        // Integer division: 5 labels give n = 2, so labels 0 and 1 are big and labels 2 to 4 are
        // small.
        int i, n = Mathf.FloorToInt(labels.Length / 2);

        for (i = 0; i < n; i++ )
        {
            labels[i].fontSize = big;
        }

        for ( ; i<labels.Length; i++)
        {
            labels[i].fontSize = small;
        }

        string[] lang = Story.credits[Global.language];
        labels[0].text = lang[0];
        labels[1].text = lang[1];
        labels[2].text = lang[2];
    }
}
