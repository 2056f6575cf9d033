/*
 * Creates a CardMatch with a template button and two pairs, then checks that the game hides the
 * template and clones one text card and one image card per pair, named C and the pair index
 * followed by T or I. Picks are driven by invoking the cards' onClick handlers: a wrong second
 * pick stays shown until the next pick turns it back, and a matched pair stays face up and becomes
 * non-interactable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class MemoryGameTests : SceneTest
{
    [Fact]
    public void APairPickedTogetherStaysFaceUpAndAnyOtherSecondPickTurnsBackAtTheNextPick()
    {
        CardMatch game = null;
        Button template = null;
        Sprite[] images = Sprites(2);
        Host.Build(() =>
        {
            game = Add<CardMatch>("Cards");
            template = Button("Card", game.transform, () => { });
            Add<Text>("Text", template.transform);
            game.pairs = new List<CardMatch.Match>
            {
                new CardMatch.Match { text = "Pungi", image = images[0] },
                new CardMatch.Match { text = "Snake", image = images[1] },
            };
        });
        Host.Step();

        // Unity's GetComponentsInChildren skips inactive objects by default, so the four active
        // clones are the only buttons found.
        Assert.False(template.gameObject.activeSelf);
        Button[] cards = game.GetComponentsInChildren<Button>();
        Assert.Equal(new[] { "C0T", "C0I", "C1T", "C1I" }, System.Array.ConvertAll(cards, c => c.name));
        Button pungiText = cards[0], pungiImage = cards[1], snakeText = cards[2], snakeImage = cards[3];

        pungiText.onClick.Invoke();
        Assert.Equal("Pungi", pungiText.GetComponentInChildren<Text>().text);
        // A wrong second pick stays shown until the next pick, which turns both back: the pungi
        // text goes blank and the snake image goes null.
        snakeImage.onClick.Invoke();
        Assert.Equal("Pungi", pungiText.GetComponentInChildren<Text>().text);
        Assert.Same(images[1], snakeImage.image.sprite);

        snakeText.onClick.Invoke();
        Assert.Equal("", pungiText.GetComponentInChildren<Text>().text);
        Assert.Null(snakeImage.image.sprite);
        Assert.Equal("Snake", snakeText.GetComponentInChildren<Text>().text);
        // Tapping the snake text and then the snake image makes a pair: both become
        // non-interactable while the pungi cards stay playable.
        snakeText.onClick.Invoke();
        snakeImage.onClick.Invoke();
        Assert.Same(images[1], snakeImage.image.sprite);
        Assert.False(snakeText.interactable || snakeImage.interactable);
        Assert.True(pungiText.interactable && pungiImage.interactable);
    }
}
