/*
 * Checks the level's dialogs and the reports sent to the game's server, running the server process
 * on a free loopback port and reading the lines it prints.
 */
using System.Text.RegularExpressions;
using Xunit;

public class WebTests
{
    [Fact]
    public void FeedbackIsPostedAndTheDialogThenStaysAway()
    {
        using (Server server = new Server())
        {
            // The submits before "type too hard" carry empty text, and the log must hold a single
            // abuse line, so only the last submit reaches the server.
            string output = new Player { Server = server.Url }.Play(Player.Level(2,
                "click 260 320", "click 500 330", "type", "click 500 330", "show",
                "type too hard", "click 500 330", "wait 0.1", "show", "click 400 290", "wait 0.1", "show"));
            string[] screens = Player.Screens(output);
            Assert.Contains("gui Button (403,311,208,45) \"Submit\"", screens[0]);
            Assert.Contains("\"Thank you.\\nMessage sent.\"", screens[1]);
            Assert.DoesNotContain("BoxMenu", screens[2]);
            string log = server.Log(2);
            Assert.Matches(new Regex("^abuse a=1 v=1.0 p=3 h=[0-9a-f]{40} txt=too hard$", RegexOptions.Multiline), log);
            Assert.Single(log.Split('\n'), l => l.StartsWith("abuse"));
        }
    }

    [Fact]
    public void FeedbackShowsTheErrorWhenTheServerCannotBeReached()
    {
        // The default Server is a free port where nothing listens, so sending fails and the error
        // text shows.
        string screen = new Player().Play(Player.Level(2, "click 260 320", "type too hard", "click 500 330", "wait 0.1", "show"));
        Assert.Contains("\"Error!\\nCan not connect to the server.\"", screen);
    }

    [Theory]
    [InlineData("click 530 320", "click 500 290", true)]
    [InlineData("click 530 320", "click 220 300", false)]
    [InlineData("click 260 320", "click 290 330", false)]
    public void EachWayOutStoresThePrefAndReloads(string first, string second, bool rated)
    {
        string output = new Player { Lang = "ru_RU.UTF-8" }.Play(Player.Level(2, "show", first, second, "wait 0.1", "show"));
        string[] screens = Player.Screens(output);
        Assert.Contains("\"Вам нравится эта игра?\"", screens[0]);
        // scene 2 level2 is printed twice: once on opening the level and once on the reload after
        // the dialog closes.
        Assert.Equal(2, Player.Count(output, "^scene 2 level2"));
        Assert.DoesNotContain("BoxMenu", screens[1]);
        Assert.Equal(rated, output.Contains("url market://details?id=us.velbero.Frodo"));
    }

    [Theory]
    [InlineData("pref levelComplCount 5", "l=4")]
    [InlineData("pref levelComplCount 0", "l=0")]
    public void MenuReportsStats(string pref, string level)
    {
        using (Server server = new Server())
        {
            new Player { Server = server.Url }.Play(pref, "wait 0.1");
            // Without Multiline, ^ and $ anchor the whole log, so the server must print exactly
            // this one line; levelComplCount 5 reports l=4, 0 reports l=0.
            Assert.Matches("^stat a=1&v=1.0&p=3&h=[0-9a-f]{40}&e=0&" + level + "$", server.Log(1));
        }
    }
}
