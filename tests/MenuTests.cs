/*
 * Drives the start menu through Player.Play, which pipes typed commands into a fresh host process
 * and returns all it printed, then checks each screen a show prints. Pref commands sent first give
 * the saved state, and clicks at 800x480 points open the level grid or other scenes.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
    [Theory]
    [InlineData("ru_RU.UTF-8", null, "Play (ru)", null)]
    [InlineData("nl_NL.UTF-8", null, "Play (en)", null)]
    [InlineData("ru_RU.UTF-8", "pref SelectedLanguage 8", "Play (zh)", "[menu_china]")]
    [InlineData("en_US.UTF-8", "pref SelectedLanguage 9", "Play (ja)", "[menu_japan]")]
    public void LanguageComesFromTheSystemUnlessOneIsSaved(string lang, string pref, string play, string texture)
    {
        string screen = new Player { Lang = lang }.Play(pref ?? "", "show");
        Assert.Contains("gui Button (510,218,250,60) \"" + play + "\"", screen);
        // A null texture makes the searched text end in a bare space, so those rows assert that no
        // box is drawn at that rect.
        Assert.Equal(texture != null, screen.Contains("gui Box (530,210,220,220) " + texture));
    }

    [Fact]
    public void ButtonsLoadTheirScenesAndTheStarTotalShows()
    {
        // A fresh player has no allPoint pref, so no star label appears; allPoint 7 prints the
        // total as "  7".
        Assert.DoesNotContain("gui Label", new Player().Play("show"));
        Assert.Contains("gui Label (570,120,400,60) \"  7\" [star]", new Player().Play("pref allPoint 7", "show"));
        Assert.Contains("scene 42 custom", new Player().Play("click 600 310", "wait 0.1"));
        Assert.Contains("scene 41 help", new Player().Play("click 600 380", "wait 0.1"));
    }

    [Fact]
    public void GridShowsUnlockedLevelsAndLoadsThem()
    {
        // With three levels completed, level 2 is a button carrying its levelStar2 label and level
        // 4 an empty box; clicking the box (360 90) stays in scene 0, clicking level 2 (180 90)
        // loads scene 2.
        string[] screens = Player.Screens(new Player().Play("pref levelComplCount 3", "pref levelStar2 2",
            "click 600 250", "wait 0.5", "show", "click 360 90", "wait 0.1", "show", "click 180 90", "wait 0.1", "show"));
        Assert.Contains("gui Button (140,50,80,80) \"2\"", screens[0]);
        Assert.Contains("gui Label (140,50,80,80) \"  2\"", screens[0]);
        Assert.Contains("gui Box (320,50,80,80) \"\"", screens[0]);
        Assert.Contains("in scene 0", screens[1]);
        Assert.Contains("in scene 2 level2", screens[2]);
        Assert.Contains("volume 0.50 muted", Player.Line(screens[2], "object soundtrec1"));
    }

    [Fact]
    public void PlayAgainLoadsTheFurthestLevel()
    {
        // The same point first opens the grid, then loads the furthest level: levelComplCount 7
        // gives scene 7 level7.
        Assert.Contains("scene 7 level7", new Player().Play("pref levelComplCount 7", "click 600 250", "wait 0.5", "click 600 250", "wait 0.1"));
    }

    [Fact]
    public void ArrowsAndSwipesScrollBetweenPages()
    {
        // The arrow at 30 455 and an upward swipe both show the page starting with 21; the arrow
        // at 30 25 and a downward swipe both return to level 1.
        string[] screens = Player.Screens(new Player().Play("pref levelComplCount 25", "click 600 250", "wait 0.5",
            "click 30 455", "wait 0.5", "show", "click 30 25", "wait 0.5", "show",
            "swipe 300 400 300 100", "wait 0.5", "show", "swipe 300 100 300 400", "wait 0.5", "show"));
        foreach (int page in new[] { 0, 2 }) Assert.Contains("gui Button (50,50,80,80) \"21\"", screens[page]);
        foreach (int page in new[] { 1, 3 }) Assert.Contains("gui Button (50,50,80,80) \"1\"", screens[page]);
    }

    [Fact]
    public void MusicFollowsThePrefAndStaysOneOverSceneLoads()
    {
        Assert.Contains("volume 0.00", Player.Line(new Player().Play("pref musicOn 0", "show"), "object soundtrec1"));
        // 90 90 is level 1's cell, as Player.Level computes for n = 1; 60 40 then brings back the
        // menu.
        string screen = new Player().Play("click 600 250", "wait 0.5", "click 90 90", "wait 0.1", "click 60 40", "wait 0.1", "show");
        Assert.Contains("in scene 0 menu", screen);
        Assert.Single(screen.Split('\n'), l => l.StartsWith("object soundtrec1"));
        Assert.Contains("volume 0.50 playing music", Player.Line(screen, "object soundtrec1"));
    }

    [Fact]
    public void HedgehogPlaysItsSequencesAndHidesWithTheGrid()
    {
        string[] screens = Player.Screens(new Player().Play("wait 1.1", "show", "wait 3.9", "show", "click 600 250", "wait 0.1", "show"));
        Assert.Contains("shown [mashet", Player.Line(screens[0], "object ezhik"));
        Assert.Contains("shown [morganie", Player.Line(screens[1], "object ezhik"));
        Assert.Contains("hidden", Player.Line(screens[2], "object ezhik"));
    }

    [Fact]
    public void BiggerScreenScalesTheMenu()
    {
        // At 1600x960 each rect doubles, e.g. the play button (510,218,250,60) becomes
        // (1020,436,500,120); clicks use doubled points too.
        string screen = new Player { Size = "1600x960" }.Play("click 1200 480", "wait 0.5", "show");
        Assert.Contains("inset (400,600,800,300)", Player.Line(screen, "object logo"));
        Assert.Equal(4, Player.Position(screen, "zabor")[0]);
        Assert.Contains("gui Button (1020,436,500,120) \"Play (en)\"", screen);
        Assert.Contains("gui Button (100,100,160,160) \"1\"", screen);
    }
}
