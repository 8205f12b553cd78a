// One test a job, through the scenes that example/ builds, run frame by frame on the engine stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static state (the Scenes fields, Input axes, Time, Application.isQuitting and
/// Gizmos.drawn), which is why parallel runs are turned off.
/// </summary>
public class GameTests
{
    static void Load(string scene)
    {
        // Registering again only rewrites the same two builders.
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.LoadPending();
    }

    static void Run(float seconds, Action beforeEachFrame = null)
    {
        // Runs round(seconds × 60) frames: Run(2 / 60f) runs 2 and Run(3.1f) runs 186.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            // Runs before each frame, so a position set here is what that frame's scripts see.
            beforeEachFrame?.Invoke();
            Host.Frame();
        }
    }

    static string Output(Action run)
    {
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    static Vector2 Position(GameObject go) => go.transform.position;
    /// <summary>
    /// The player starts on the ball at the origin, so tests hold it far off to avoid a touch.
    /// </summary>
    static void KeepAway() => Scenes.Player.transform.position = new Vector3(100, 100, 0);
    /// <summary>
    /// Both are 1 by 1 boxes with centres half a unit apart, so they overlap.
    /// </summary>
    static void KeepOnBall() => Scenes.Player.transform.position = Scenes.Ball.transform.position + new Vector3(0.5f, 0, 0);

    // De Casteljau's construction, apart from the scripts' Bernstein sum.
    static Vector2 Bezier(Transform route, float t)
    {
        var points = Enumerable.Range(0, route.childCount).Select(i => (Vector2)route.GetChild(i).position).ToList();
        while (points.Count > 1)
            points = points.Zip(points.Skip(1), (a, b) => a + t * (b - a)).ToList();
        return points[0];
    }

    static void Near(Vector2 expected, Vector2 actual) =>
        Assert.True(Vector2.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    [Fact]
    public void MenuButtonLoadsARegisteredSceneOnTheNextFrameAndRefusesAnUnknownOne()
    {
        Load("Menu");
        ButtonScripts buttons = Scenes.Buttons.GetComponent<ButtonScripts>();
        buttons.openScene("Nowhere");
        Host.Frame();
        Assert.Equal("Menu", Scenes.current);
        buttons.openScene("Game");
        Assert.Equal("Menu", Scenes.current);
        Host.Frame();
        Assert.Equal("Game", Scenes.current);
    }

    [Fact]
    public void ExitButtonQuitsAndTheHostLoopStops()
    {
        // The "0 0 1" line would print a "t=" state line if the loop read it after "exit".
        Console.SetIn(new StringReader("exit\n0 0 1\n"));
        string output = Output(Program.Main);
        Assert.True(Application.isQuitting);
        Assert.DoesNotContain("t=", output);
    }

    [Fact]
    public void LogoSpinsAroundCenterAtSpinVel()
    {
        Load("Menu");
        Run(1);
        Near(new Vector2(0, 2), Position(Scenes.Logo));
    }

    [Fact]
    public void PathsBuildsTwoToSixRoutesEachStartingWhereTheOneBeforeEnds()
    {
        Load("Game");
        var routes = Scenes.Paths.GetComponent<CreatePathsScript>().routes;
        Assert.InRange(routes.Count, 2, 6);
        Assert.All(routes, r => Assert.InRange(r.transform.childCount, 2, 5));
        for (int i = 1; i < routes.Count; i++)
            Near(Bezier(routes[i - 1].transform, 0.95f), routes[i].transform.GetChild(0).position);
        // A route box that is neither square nor at the origin keeps its control points inside it.
        GameObject route = Scenes.Paths.GetComponent<CreatePathsScript>().route_original;
        route.transform.position = new Vector3(20, 0, 0);
        route.GetComponent<BoxCollider2D>().size = new Vector2(8, 2);
        Transform clone = GameObject.Instantiate(route).transform;
        for (int i = 0; i < clone.childCount; i++)
        {
            Assert.InRange(clone.GetChild(i).position.x, 16, 24);
            Assert.InRange(clone.GetChild(i).position.y, -1, 1);
        }
    }

    [Fact]
    public void BallTravelsItsRouteThenGoesOnToTheNewestRoute()
    {
        Load("Game");
        var paths = Scenes.Paths.GetComponent<CreatePathsScript>().routes;
        BallMovimentScript ball = Scenes.Ball.GetComponent<BallMovimentScript>();
        int built = paths.Count;
        Run(2 / 60f, KeepAway); // the hand-over, then the first step
        Near(Bezier(paths[0].transform, 1 / 300f), Position(Scenes.Ball));
        Run(2, KeepAway);
        // After 120 more steps of 1/300 each, t = 121/300.
        Near(Bezier(paths[0].transform, 121 / 300f), Position(Scenes.Ball));
        // 186 more frames, 308 in all, pass the point where t would reach 1, so the ball has
        // finished route 0 and one route has been added.
        Run(3.1f, KeepAway);
        Assert.Equal(built + 1, paths.Count);
        // The ball's list matches every built route's transform, in order, including the new one.
        Assert.Equal(paths.Select(r => r.transform), ball.routes);
        // The new route joins on at t = 0.95 of the one before it, as the built ones do.
        Near(Bezier(paths[built - 1].transform, 0.95f), paths[built].transform.GetChild(0).position);
    }

    [Fact]
    public void HoldingHorizontalMovesThePlayerRightByMoveSpeedASecond()
    {
        Load("Game");
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 0);
        Run(1);
        // Axes persist between tests, so Horizontal goes back to rest here.
        Input.SetAxis("Horizontal", 0);
        // Four units after 60 frames of 1/60 s at full Horizontal, which is a speed of 4 units a
        // second.
        Near(new Vector2(4, 0), Position(Scenes.Player));
    }

    [Fact]
    public void TouchingTheBallPlaysOnceCountsWhileTouchingAndJoinsAfterTwoAndAHalfSeconds()
    {
        Load("Game");
        Run(1.5f, KeepAway);
        PlayerCollisionScript coll = Scenes.Player.GetComponent<PlayerCollisionScript>();
        Text label = Scenes.TimeLabel.GetComponent<Text>();
        // Two seconds on the ball, with output captured so the sound line can be counted: it must
        // appear once, not once per frame.
        string output = Output(() => Run(2, KeepOnBall));
        Assert.Single(output.Split('\n'), l => l.Trim() == "Player: sound plays");
        Assert.EndsWith("s", label.text);
        // A value of 0.5 to 0.6 matches the 2.5-second join time less the 2 seconds spent
        // touching.
        Assert.InRange(float.Parse(label.text.TrimEnd('s')), 0.5f, 0.6f);
        Assert.False(coll.unir);
        // Leaving the ball clears the label and, as the next steps show, restarts the count: 2.4
        // seconds don't join, but 2.6 do.
        Run(0.5f, KeepAway);
        Assert.Equal("", label.text);
        Run(2.4f, KeepOnBall);
        Assert.False(coll.unir);
        Run(0.2f, KeepOnBall);
        Assert.True(coll.unir);
    }

    [Fact]
    public void SpinTurnsBothAboutOneCentreParksTheCameraAndEndsAfterElevenSeconds()
    {
        Load("Game");
        Run(1, KeepAway);
        PlayerCollisionScript coll = Scenes.Player.GetComponent<PlayerCollisionScript>();
        AgentsControllScript agents = Scenes.Agents.GetComponent<AgentsControllScript>();
        // Steps frame by frame, so the checks start on the first frame of the join.
        while (!coll.unir)
            Run(1 / 60f, KeepOnBall);
        Assert.Equal(AgentsControllScript.AgentsStats.SPIN, agents.astats);
        Assert.False(Scenes.Player.GetComponent<PlayerMoveScript>().enabled);
        Assert.False(Scenes.Ball.GetComponent<BallMovimentScript>().enabled);
        Assert.True(Scenes.Player.GetComponent<SyncMoveAroundScript>().enabled);
        Assert.True(Scenes.Ball.GetComponent<SyncMoveAroundScript>().enabled);
        Assert.Same(Scenes.SafeCamera.transform, Scenes.MainCamera.transform.parent);
        Vector2 start = Position(Scenes.Player);
        float distance = Vector2.Distance(start, Position(Scenes.Ball));
        Run(5);
        Assert.True(Vector2.Distance(start, Position(Scenes.Player)) > 0.01f);
        // Equal to 3 decimals: both turn about one centre, so their distance holds.
        Assert.Equal(distance, Vector2.Distance(Position(Scenes.Player), Position(Scenes.Ball)), 3);
        Assert.True(Scenes.Agents.GetComponent<AudioSource>().isPlaying);
        // 5 + 6.1 = 11.1 seconds, past the eleven-second clip, so the spin is over.
        Run(6.1f);
        Assert.Equal(AgentsControllScript.AgentsStats.NORMAL, agents.astats);
        Assert.False(coll.unir);
        Assert.True(Scenes.Player.GetComponent<PlayerMoveScript>().enabled);
        Assert.True(Scenes.Ball.GetComponent<BallMovimentScript>().enabled);
        Assert.False(Scenes.Player.GetComponent<SyncMoveAroundScript>().enabled);
        Assert.False(Scenes.Agents.GetComponent<AudioSource>().isPlaying);
        Assert.Same(Scenes.Player.transform, Scenes.MainCamera.transform.parent);
        Assert.Equal(-10, Scenes.MainCamera.transform.localPosition.z, 3);
        // The camera is back on the Player, at its local (0, 0, -10).
        Near(Vector2.zero, Scenes.MainCamera.transform.localPosition);
        Vector2 after = Position(Scenes.Ball);
        Run(0.1f, KeepAway);
        Assert.True(Vector2.Distance(after, Position(Scenes.Ball)) > 0.01f);
        Run(2.4f, KeepOnBall);
        // After the spin, 2.4 seconds on the ball are not enough to join again.
        Assert.False(coll.unir);
    }

    [Fact]
    public void CompassShowsOnlyWhileTheBallIsOffScreenAndPointsAtIt()
    {
        Load("Game");
        Run(2 / 60f);
        // 100 units to the right is past the view's 8.89-unit half-width, so the ball is off
        // screen.
        Run(2 / 60f, () => Scenes.Player.transform.position = new Vector3(100, 0, 0));
        Assert.True(Scenes.Compass.activeInHierarchy);
        // The ball steps once more after the compass turns, so the check allows for that step.
        Vector2 d = Position(Scenes.Player) - Position(Scenes.Ball);
        Quaternion r = Scenes.Compass.transform.rotation;
        // With d about (100, 0), the expected z is atan2(-100, 0), about -90 degrees, within 0.5.
        Assert.Equal(Math.Atan2(-d.x, d.y) * 180 / Math.PI, 2 * Math.Atan2(r.z, r.w) * 180 / Math.PI, 0.5);
        // Alpha is the distance over 500: about 100 / 500 = 0.2.
        Assert.Equal(Vector2.Distance(d, Vector2.zero) / 500, Scenes.Compass.GetComponent<Image>().color.a, 1e-3);
        Run(1 / 60f, KeepOnBall);
        Assert.False(Scenes.Compass.activeInHierarchy);
    }

    [Fact]
    public void RoutePreviewDrawsTwentySpheresAlongEachCurve()
    {
        Load("Game");
        Host.Frame();
        var routes = Scenes.Paths.GetComponent<CreatePathsScript>().routes;
        // Gizmos.drawn holds only the current frame's spheres, so one frame gives exactly 20 per
        // route.
        Assert.Equal(20 * routes.Count, Gizmos.drawn.Count);
        for (int i = 0; i < routes.Count; i++)
        {
            Near(routes[i].transform.GetChild(0).position, Gizmos.drawn[20 * i]);
            // Sphere 10 of 20 lands at t = 0.5, so the spheres sit at t = k / 20.
            Near(Bezier(routes[i].transform, 0.5f), Gizmos.drawn[20 * i + 10]);
        }
    }
}
