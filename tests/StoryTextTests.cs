/*
 * Checks the story lookup by character key, language and page, and the line padding applied before
 * display.
 */
using Xunit;

public class StoryTextTests
{
    [Fact]
    public void GetStoryGivesTheCharactersPageInTheLanguageOrThePlaceholder()
    {
        Assert.StartsWith("Meera was the youngest daughter", Story.getStory("meera", "en", 0));
        Assert.StartsWith("Meera era a filha mais nova", Story.getStory("meera", "pt", 0));
        Assert.NotEqual(Story.getStory("meera", "en", 3), Story.getStory("rajesh", "en", 3));
        // Out-of-range pages and keys with other casing both give the placeholder.
        Assert.Equal("!!--MISSING--!!", Story.getStory("meera", "en", 11));
        Assert.Equal("!!--MISSING--!!", Story.getStory("Meera", "en", 0));
    }

    [Fact]
    public void CheckTextPadsToTheAskedLineCount()
    {
        string nl = System.Environment.NewLine;
        // Asking for four lines from two appends two pairs of Environment.NewLine and a space; an
        // equal or default count leaves the text unchanged.
        Assert.Equal("a\nb" + nl + " " + nl + " ", Global.checkText("a\nb", 4));
        Assert.Equal("a\nb", Global.checkText("a\nb", 2));
        Assert.Equal("a\nb", Global.checkText("a\nb"));
    }
}
