/*
 * On each enable, shows foregroundSprites[0] for English and [1] for any other language.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public SpriteRenderer foreground;
    public Sprite[] foregroundSprites;

    private void OnEnable()
    {
        foreground.sprite = (Global.language == "en") ? foregroundSprites[0] : foregroundSprites[1];
    }
}
