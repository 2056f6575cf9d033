/*
 * Sets the end sprite from langEnd: index 0 for English, index 1 for any other language.
 */
using UnityEngine;

public class EndCoordinator : MonoBehaviour
{
    public Sprite[] langEnd;
    public SpriteRenderer target;

    private void Start()
    {
        if (Global.language == "en")
        {
            target.sprite = langEnd[0];
        }
        else
        {
            target.sprite = langEnd[1];
        }
    }
}
