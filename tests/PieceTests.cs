/*
 * Opens level 1 through Player.Level and checks how its pieces look and move, reading object lines
 * and positions out of each printed screen. Timing comes only from wait commands, so each check
 * depends on the waits before its show.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

public class PieceTests
{
    [Fact]
    public void HedgehogUncurlsStandingStillAndCurlsMoving()
    {
        // Screen 0 is the ball standing still after 2 s; screen 1 is 0.5 s after its box at
        // BallBox is clicked.
        string[] screens = Player.Screens(new Player().Play(Player.Level(1, "wait 2", "show", "click " + BallBox, "wait 0.5", "show")));
        Assert.Contains("rot 180.0", Player.Line(screens[0], "object Sphere "));
        Assert.Contains("(-12.00, -1.70, 0.00) rot 180.0 scale (0.13, 1.00, 0.17) shown [ungroupe8]", Player.Line(screens[0], "object Sphere/Plane"));
        string curled = Player.Line(screens[1], "object Sphere/Plane");
        Assert.Contains("shown [groupe8]", curled);
        Assert.DoesNotContain("scale", curled);
        Assert.Equal(Player.Position(screens[1], "Sphere"), Player.Position(screens[1], "Sphere/Plane"));
    }

    [Fact]
    public void EyeFollowsTheBall()
    {
        foreach (string screen in Player.Screens(new Player().Play(Player.Level(1, "show", "click " + BallBox, "wait 3", "show"))))
        {
            float[] ball = Player.Position(screen, "Sphere"), eye = Player.Position(screen, "glaz");
            // The eye tracks the ball linearly; at the start position (-12, -1.70) it sits at 13.7
            // - 0.18 = 13.52 and -14.1 - 0.051 = -14.151.
            Assert.Equal(13.7f + ball[0] * 0.015f, eye[0], 0.01f);
            Assert.Equal(-14.1f + ball[1] * 0.03f, eye[1], 0.01f);
        }
    }

    [Fact]
    public void RopeFollowsTheHammerAndTheTriangleIsBuilt()
    {
        string[] screens = Player.Screens(new Player().Play(Player.Level(1, "show", "click " + HammerBox, "wait 2", "show")));
        Assert.Contains("line (8.00, 5.00, 0.00) (8.00, 1.50, 0.00)", Player.Line(screens[0], "object rope"));
        Assert.Contains("line (8.00, 5.00, 0.00) (8.00, -8.50, 0.00)", Player.Line(screens[1], "object rope"));
        Assert.Contains("mesh (0.00, 0.00, 0.00) (1.00, 2.00, 0.00) (2.00, 0.00, 0.00)", Player.Line(screens[1], "object triangle"));
    }

    [Fact]
    public void HammerSoundsHalfASecondAfterItFirstMoves()
    {
        // Landing on its box at the start, 0.5 s after the box is smashed, landing on the ground, then none.
        string output = new Player().Play(Player.Level(1, "wait 1", "click " + HammerBox, "wait 0.44", "show", "wait 0.1", "show", "wait 2", "show", "wait 2"));
        // Splitting on "screen at" gives one more part than there are shows, so the four parts are
        // the spans before, between and after the three screens.
        int[] sounds = output.Split("screen at").Select(p => Count(p, "^sound \\S+ on molotok")).ToArray();
        Assert.Equal(new[] { 1, 1, 1, 0 }, sounds);
    }

    [Fact]
    public void CubeWithUpOnIsPushedAgainAndTheOtherStaysPut()
    {
        // Twenty-two screens 0.2 s apart cover 4.4 s; the cube is up at once, back at 6 by 1.2 s
        // (index 5), and rises again from 2.0 s (index 9) on.
        string[] steps = Enumerable.Repeat(new[] { "wait 0.2", "show" }, 22).SelectMany(s => s).ToArray();
        string[] screens = Player.Screens(new Player().Play(Player.Level(1, steps)));
        float[] heights = screens.Select(s => Player.Position(s, "cube")[1]).ToArray();
        Assert.True(heights[0] > 6.01f, "pushed at once");
        Assert.Equal(6, heights[5], 0.001f);
        Assert.Contains(heights.Skip(9), h => h > 6.01f);
        Assert.All(screens, s => Assert.Equal(6, Player.Position(s, "cube2")[1], 0.001f));
    }

    [Fact]
    public void MenuTextureLoopCycles()
    {
        // Screens at 0, 0.6 and 2.3 s show umv1, umv2, then umv1 again.
        string[] screens = Player.Screens(new Player().Play("show", "wait 0.6", "show", "wait 1.7", "show"));
        Assert.Equal(new[] { "umv1", "umv2", "umv1" }, screens.Select(s => Regex.Match(Player.Line(s, "object umv"), "\\[(\\w+)\\]").Groups[1].Value));
    }
}
