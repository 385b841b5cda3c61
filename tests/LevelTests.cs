/*
 * Plays level scripts through Player and checks the HUD, smashing boxes, aiming and firing the
 * cannon, bombs and hit sounds against the printed output. That output has object lines with
 * positions and states, gui lines with screen rects, and sound lines with pitches. Checks match
 * this text directly or with regexes over the whole output, so a change in print format fails a
 * test as well as a change in play.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

public class LevelTests
{
    /// <summary>
    /// Every line of the form "sound &lt;sound&gt; pitch &lt;p&gt;" must have p from 0.8 to 1.2,
    /// and at least one such line must exist. sound is a regex fragment. The invariant culture
    /// reads the printed '.' as the decimal point.
    /// </summary>
    static void AssertPitches(string output, string sound)
    {
        MatchCollection played = Regex.Matches(output, "^sound " + sound + " pitch (\\S+)$", RegexOptions.Multiline);
        Assert.NotEmpty(played);
        foreach (Match m in played) Assert.InRange(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 0.8f, 1.2f);
    }

    [Fact]
    public void HudButtonsAndEscape()
    {
        string screen = new Player().Play(Player.Level(1, "show"));
        // A fresh level 1 shows 999 in the score box; BombOnABoxScores subtracts this base to get
        // the gain.
        Assert.Contains("gui Box (640,7,140,60) \"\\n999\"", screen);
        Assert.Contains(" rot 180.0 ", Player.Line(screen, "object Sphere "));
        // The click at (150,40) reloads the level, so its scene line is printed twice: once on
        // entry and once after the click.
        Assert.Equal(2, Count(new Player().Play(Player.Level(1, "click 150 40", "wait 0.1")), "^scene 1 level1"));
        string home = new Player().Play(Player.Level(1, "click 60 40", "wait 0.1", "show"));
        Assert.Contains("in scene 0 menu", home);
        // Coming home must leave the soundtrec1 object unmuted.
        Assert.DoesNotContain("muted", Player.Line(home, "object soundtrec1"));
        Assert.Contains("in scene 0 menu", new Player().Play(Player.Level(1, "key Escape", "show")));
        // The help screen, opened from the menu, shows the home button but neither the restart
        // button nor the score.
        string help = new Player().Play("click 600 380", "wait 0.1", "show");
        Assert.Contains("gui Button (20,0,80,80) [home]", help);
        Assert.DoesNotContain("[restart]", help);
        Assert.DoesNotContain("999", help);
    }

    [Fact]
    public void ClicksAndTapsSmashBoxesButNotWhileAiming()
    {
        // Clicking BallBox and BoxIn in one frame smashes both. A particle is left at (-12,-3), no
        // star appears, and each smash sound must have an in-range pitch.
        string output = new Player().Play(Player.Level(1, "click " + BallBox, "click " + BoxIn, "wait 0.1", "show"));
        Assert.DoesNotContain("object ballBox", output);
        Assert.DoesNotContain("object boxIn", output);
        Assert.Contains("object particle(Clone) (-12.00, -3.00, 0.00)", output);
        Assert.DoesNotContain("star(Clone)", output);
        AssertPitches(output, "boxDestr\\d on Sphere");

        // A swipe that starts and ends on BoxIn counts as a tap and leaves a star at (-4,-2).
        string tapped = new Player().Play(Player.Level(1, "swipe " + BoxIn + " " + BoxIn, "wait 0.1", "show"));
        Assert.Contains("object star(Clone) (-4.00, -2.00, 0.00)", tapped);

        // A swipe from the cannon onto BallBox is aiming, so the box stays and no particle
        // appears.
        string aimed = new Player().Play(Player.Level(1, "swipe " + Cannon + " " + BallBox, "wait 0.1", "show"));
        Assert.Contains("object ballBox", aimed);
        Assert.DoesNotContain("particle(Clone)", aimed);
    }

    [Fact]
    public void DraggingTheCannonAimsItAndShowsTheTrajectory()
    {
        // screens[0] follows a swipe from Cannon to (112,100): the aim turns to 90 and a fully
        // opaque trajectory line runs straight up from (-12,-4.5). screens[1] follows a drag to
        // (20,384), which turns the aim to 180 and hides the line at alpha 0.
        string[] screens = Player.Screens(new Player().Play(Player.Level(1, "swipe " + Cannon + " 112 100", "show", "drag " + Cannon + " 20 384", "show")));
        Assert.Contains("rot 90.0", Player.Line(screens[0], "object speedTrg "));
        Assert.Contains("line (-12.00, -4.50, 0.00) (-12.00, 24.00, 0.00) shown [shootPoint] alpha 1.00", Player.Line(screens[0], "object Sphere "));
        Assert.Contains("rot 180.0", Player.Line(screens[1], "object speedTrg "));
        Assert.Contains("alpha 0.00", Player.Line(screens[1], "object Sphere "));
    }

    [Fact]
    public void CannonHoldsTheBallThenFiresItOnce()
    {
        // At 1.2 s after the click on BallBox the Sphere/Plane object is still hidden. At 2.0 s it
        // is shown, with the ball at x -12 and above y -4. Across the whole run the cannon sound
        // plays once.
        string output = new Player().Play(Player.Level(1, "drag " + Cannon + " 112 100", "click " + BallBox, "wait 1.2", "show", "wait 0.8", "show", "wait 5"));
        string[] screens = Player.Screens(output);
        Assert.Contains("hidden", Player.Line(screens[0], "object Sphere/Plane"));
        Assert.Contains("shown", Player.Line(screens[1], "object Sphere/Plane"));
        float[] ball = Player.Position(screens[1], "Sphere");
        Assert.Equal(-12, ball[0], 0.01f);
        Assert.True(ball[1] > -4, "the ball flies up from pushkaCell");
        Assert.Equal(1, Count(output, "^sound cannon on speedTrg"));
    }

    [Fact]
    public void CannonTakesAnotherBallAgain()
    {
        // A drag and a click at raw screen points must make the cannon fire twice within 9.5 s.
        string output = new Player().Play(Player.Level(1, "drag 712 192 712 50", "click 712 120", "wait 9.5"));
        Assert.Equal(2, Count(output, "^sound cannon on speedTrg"));
    }

    [Theory]
    [InlineData(5, 1019, 1098)]
    [InlineData(3, 1009, 1009)]
    public void BombOnABoxScores(int level, int least, int most)
    {
        string[] screens = Player.Screens(new Player().Play(Player.Level(level, "click " + BombBox, "wait 1", "show", "wait 2", "show")));
        Assert.Contains("object fx(Clone)", screens[0]);
        Assert.Contains("object fx2(Clone)", screens[0]);
        Assert.DoesNotContain("object boxIn", screens[0]);
        Assert.Contains("playing boom", Player.Line(screens[0], "object bomb (-4.00"));
        // For example, a HUD score of 1019 at 1 s must come with "20" in the (304,264) box, the
        // gain over the 999 start. Level 3 allows only 1009; level 5 allows 1019 to 1098.
        int score = int.Parse(Regex.Match(screens[0], "gui Box \\(640,7,140,60\\) \"\\\\n(\\d+)\"").Groups[1].Value);
        Assert.InRange(score, least, most);
        Assert.Contains("gui Box (304,264,160,60) \"" + (score - 999) + "\"", screens[0]);
        // By 3 s the bomb at x -4 is gone.
        Assert.DoesNotContain("object bomb (-4.00", screens[1]);
    }

    [Fact]
    public void BombOnAPalkaBreaksItWithoutScore()
    {
        // A bomb clicked onto the palka bounces twice, explodes and removes it, and the score
        // stays at 999.
        string output = new Player().Play(Player.Level(5, "click " + PalkaBox, "wait 1", "show"));
        Assert.Equal(2, Count(output, "^sound bounce on bomb"));
        Assert.Contains("sound boom on bomb", output);
        Assert.DoesNotContain("object palka ", output);
        Assert.Contains("\"\\n999\"", output);
    }

    [Fact]
    public void HitsPlayCollisionSoundsButNotTheBallOnTheHammer()
    {
        // After HammerBox and then BallBox are clicked, both hit sounds must play with in-range
        // pitches. The ball ends one unit left of the hammer in x, and the hammer's hit plays
        // exactly three times.
        string output = new Player().Play(Player.Level(1, "click " + HammerBox, "wait 2", "click " + BallBox, "wait 6", "show"));
        AssertPitches(output, "bollHit on Sphere");
        AssertPitches(output, "hammerHit on molotok");
        float[] ball = Player.Position(output, "Sphere"), hammer = Player.Position(output, "molotok");
        Assert.Equal(hammer[0] - 1, ball[0], 0.01f);
        Assert.Equal(3, Count(output, "^sound hammerHit on molotok"));
    }
}
