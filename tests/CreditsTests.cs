/*
 * Checks the credits page in Portuguese and the Link component. The first two labels take the
 * language's credit texts at the size for 22 and the rest at the size for 18. Link.Open is
 * expected to hand its URL to Application.OpenURL, which prints it to standard output in this
 * environment.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class CreditsTests : SceneTest
{
    [Fact]
    public void CreditsShowTheLanguagesTextsWithTheFirstHalfBigAndLinkOpensItsUrl()
    {
        Global.language = "pt";
        Credits credits = null;
        Link link = null;
        Host.Build(() =>
        {
            MainCamera();
            credits = Add<Credits>("Credits");
            credits.labels = new Text[5];
            for (int i = 0; i < 5; i++) credits.labels[i] = Add<Text>("Label" + i, credits.transform);
            link = Add<Link>("Link", credits.transform);
        });
        Host.Step();

        Assert.Equal(Story.credits["pt"][0], credits.labels[0].text);
        Assert.Equal(Story.credits["pt"][1], credits.labels[1].text);
        Assert.Equal("Música de Pungi:", credits.labels[2].text);
        // The two sizes must differ, or the big-versus-small check below would pass whatever size
        // each label got.
        int big = Global.calculateFontSize(22f), small = Global.calculateFontSize(18f);
        Assert.NotEqual(big, small);
        Assert.Equal(new[] { big, big, small, small, small }, Array.ConvertAll(credits.labels, l => l.fontSize));

        // Console.Out is swapped for a StringWriter to catch the printed URL. It is restored in
        // finally so that later output still reaches the real console even if Open throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            link.Open("https://belviren.example");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("https://belviren.example", output.ToString().Trim());
    }
}
