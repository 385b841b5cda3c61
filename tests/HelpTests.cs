/*
 * Drives scripted runs of the game through Player and checks the help screen and the first level's
 * tutorial hints in the screens that Player.Screens cuts from the output. Each case matches whole
 * gui lines, so a box that moves or changes size fails as surely as wrong text.
 */
using System.Linq;
using Xunit;
using static Player;

public class HelpTests
{
    [Theory]
    [InlineData("", "gui Box (25,128,750,225) \"Help text (en)\"")]
    [InlineData("pref SelectedLanguage 4", "gui Box (25,128,750,225) \"Help text (ru)\"")]
    [InlineData("pref SelectedLanguage 8", "gui Box (92,0,583,525) [help_china]")]
    [InlineData("pref SelectedLanguage 9", "gui Box (92,0,583,525) [help_japan]")]
    public void HelpScreenIsInTheLanguageAndGoesHome(string pref, string shown)
    {
        // The click at (600,380) opens help and the one at (60,40) leaves it, each with 0.1 s
        // before its show. screens[1] must be the menu of scene 0 whichever language the
        // preference chose.
        string output = new Player().Play(pref, "click 600 380", "wait 0.1", "show", "click 60 40", "wait 0.1", "show");
        string[] screens = Player.Screens(output);
        Assert.Contains(shown, screens[0]);
        Assert.Contains("in scene 0 menu", screens[1]);
    }

    [Fact]
    public void TutorialHintsFollowTheSmashedBoxesAndShowOnce()
    {
        const string First = "(67,113,213,143)";
        string[] screens = Player.Screens(new Player().Play(Player.Level(1,
            "show", "wait 4", "show", "wait 3.1", "show", "wait 1", "show", "click " + BallBox, "wait 0.1", "show",
            "wait 4.1", "show", "wait 1", "show", "click " + BombBox, "wait 0.1", "show", "wait 3.1", "show",
            "click 150 40", "wait 0.1", "show")));
        // These are screens 0 to 7 in turn: the two greetings, then the (483,11) hint, held until
        // BallBox is clicked, then the reply to that click, then the (267,233) hint, held until
        // BombBox is clicked, then the thanks.
        string[] expected = {
            First + " \"Hello!\\nI am Frodo.\"", First + " \"Please help\\nme get home\"",
            "(483,11,213,143) \"Please\\nclick here\"", "(483,11,213,143) \"Please\\nclick here\"",
            First + " \"\\nWELL\"", "(267,233,213,143) \"Now, \\nclick here\"", "(267,233,213,143) \"Now, \\nclick here\"",
            First + " \"Excellent!\\nThank you.\"" };
        // The trailing newline makes each expected box the end of its line, so a box with more
        // text after it does not match.
        for (int i = 0; i < expected.Length; i++) Assert.Contains("gui Box " + expected[i] + "\n", screens[i]);
        // Screens 8 and 9, after the thanks and after the click at (150,40), must hold no box of
        // the hints' 213 by 143 size, so each hint shows only once.
        Assert.All(screens.Skip(expected.Length), s => Assert.DoesNotContain(",213,143)", s));
        // With Lang set to a Russian locale, the first greeting is printed in Russian.
        Assert.Contains("\"Привет!\\nЯ Frodo.\"", new Player { Lang = "ru_RU.UTF-8" }.Play(Player.Level(1, "show")));
    }
}
