/*
 * Runs a memory game of text and image cards. Start clones the child Button template twice per
 * pairs entry, once for the text face and once for the sprite face, and tags both with the pair
 * index. PickCard reveals a card and remembers the first pick. On the second pick it compares pair
 * indices: a match locks both buttons, and a mismatch leaves both face up until the next pick
 * calls ResetCards. ResetCards hides every unmatched card and clears the pick state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardMatch : MonoBehaviour
{
    private List<Card> cards = new List<Card>();
    public List<Match> pairs;

    private int firstPick = -1;
    private Card firstCard;
    private bool turnBack;

    private void Start()
    {
        Button template;

        // The first child Button is the template; it is hidden once the clones exist.
        template = GetComponentInChildren<Button>();
        if (cards == null || pairs == null)
        {
            return;
        }
        for(int i = 0; i < pairs.Count; i++)
        {
            // A copy of i, so each listener captures its own pair index rather than the shared
            // loop variable.
            int c = i;
            Card textCard, imageCard;
            Button btn = Instantiate(template, transform);
            textCard = new Card ( btn, pairs[i].text );
            // Names such as C0T and C0I mark the text and image card of pair 0.
            btn.name = "C" + i + "T";
            btn.onClick.AddListener(() => PickCard(c, textCard));
            cards.Add(textCard);
            btn = Instantiate(template, transform);
            imageCard = new Card (btn, null, pairs[i].image );
            btn.name = "C" + i + "I";
            btn.onClick.AddListener(() => PickCard(c, imageCard));
            cards.Add(imageCard);
        }

        template.gameObject.SetActive(false);
    }

    public void PickCard(int which, Card card)
    {

        // Clicking a face-up card does nothing, so the same card can't be both picks.
        if (card.turned)
        {
            return;
        }

        // An unmatched pair stays face up until the next pick turns it back.
        if (turnBack)
        {
            ResetCards();
        }

        card.turned = true;
        if (card.text != null)
        {
            card.button.GetComponentInChildren<Text>().text = card.text;
        }
        else if (card.image != null)
        {
            card.button.image.sprite = card.image;
        }

        if (firstPick < 0)
        {
            firstPick = which;
            firstCard = card;
            return;
        }

        // which is the pair index, so only the two cards of one pair match. For example, C2T then
        // C2I gives 2 and 2 and matches, while C2T then C3I gives 2 and 3 and sets turnBack.
        if (firstPick == which)
        {
            firstCard.matched = true;
            firstCard.button.interactable = false;
            card.matched = true;
            card.button.interactable = false;
        }
        else
        {
            // firstPick stays set, and the next pick clears it through ResetCards.
            turnBack = true;
            return;
        }

        // A matched pair ends the turn and the first pick is cleared.
        ResetCards();
    }

    public void ResetCards()
    {
        foreach (Card c in cards)
        {
            if (!c.matched)
            {
                c.turned = false;
                // Unmatched cards lose their text and sprite; matched cards keep their faces.
                c.button.GetComponentInChildren<Text>().text = "";
                c.button.image.sprite = null;
            }
        }

        firstPick = -1;
        firstCard = null;
        turnBack = false;
    }

    [System.Serializable]
    public class Match
    {
        public string text;
        public Sprite image;
    }

    /// <summary>
    /// Holds either a text face or an image face; the constructor leaves the other null, and
    /// PickCard uses that to choose how to reveal the card.
    /// </summary>
    public class Card
    {
        public bool matched;
        public bool turned;
        public string text;
        public Sprite image;
        public Button button;

        public Card(Button button, string text = null, Sprite image = null)
        {
            this.button = button;
            if (text != null)
            {
                this.text = text;
            }
            if (image != null)
            {
                this.image = image;
            }
        }
    }
}
