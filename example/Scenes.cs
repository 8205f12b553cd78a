// The host's part: builds the Menu and Game scenes on the engine stand-in, as the scene files and
// the Inspector would, and registers them in the build settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static string current;
    /// <summary>
    /// The builders set these. Building the Menu reassigns only Buttons and Logo, so State reads
    /// the Game objects only while current is "Game".
    /// </summary>
    public static GameObject Buttons, Logo, Player, MainCamera, SafeCamera, Ball, Paths, Agents, Compass, TimeLabel;

    public static void Register()
    {
        // With an orthographicSize of 5, a camera sees 5 units above and below its centre and 5 ×
        // 1280 / 720 ≈ 8.89 units to either side.
        Screen.width = 1280;
        Screen.height = 720;
        SceneManager.buildSettings["Menu"] = BuildMenu;
        SceneManager.buildSettings["Game"] = BuildGame;
    }

    // Each object is built inactive, so that Awake runs once its fields are set and it is activated.
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject { name = name };
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static void BuildMenu()
    {
        current = "Menu";
        Buttons = Make("Buttons");
        Buttons.AddComponent<ButtonScripts>();
        GameObject center = Make("Center");
        Logo = Make("Logo", 2);
        SpinAroundScript spin = Logo.AddComponent<SpinAroundScript>();
        // With the centre at the origin and the Logo at (2, 0), a spin_vel of 90 brings the Logo
        // to (0, 2) after one second, as the tests expect.
        spin.center = center;
        spin.spin_vel = 90;
        foreach (GameObject go in new[] { Buttons, center, Logo })
            go.SetActive(true);
    }

    static void BuildGame()
    {
        current = "Game";
        Player = Make("Player");
        PlayerMoveScript move = Player.AddComponent<PlayerMoveScript>();
        move.coll = Player.AddComponent<PlayerCollisionScript>();
        // AudioSource reports isPlaying for clipLength seconds after Play, here one second.
        Player.AddComponent<AudioSource>().clipLength = 1;
        Player.AddComponent<BoxCollider2D>();
        // The tests expect this script, and the Ball's, to be enabled only while the agents spin.
        Player.AddComponent<SyncMoveAroundScript>().enabled = false;

        MainCamera = Make("Main Camera");
        // Camera.main picks the live camera with this tag; SafeCamera gets neither the tag nor a
        // Camera, so it can't become Camera.main.
        MainCamera.tag = "MainCamera";
        MainCamera.transform.parent = Player.transform;
        // Parenting keeps the world position, here the origin, so the offset is set afterwards;
        // the camera then follows the Player 10 units back on z.
        MainCamera.transform.localPosition = new Vector3(0, 0, -10);
        MainCamera.AddComponent<Camera>().orthographicSize = 5;
        MainCamera.SetActive(true);
        // During the spin, the tests find the main camera parented here instead of to the Player.
        SafeCamera = Make("SafeCamera", 0, 0, -10);

        Ball = Make("Ball");
        Ball.tag = "body";
        BallMovimentScript ball = Ball.AddComponent<BallMovimentScript>();
        ball.routes = new List<Transform>();
        // A private [SerializeField], set by name as the scene loader sets it.
        typeof(BallMovimentScript).GetField("speed_modifier", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ball, 0.2f);
        Ball.AddComponent<SyncMoveAroundScript>().enabled = false;
        Ball.AddComponent<BoxCollider2D>();
        GameObject circle = Make("Circle");
        circle.transform.parent = Ball.transform;
        circle.AddComponent<SpriteRenderer>();
        circle.SetActive(true);

        GameObject purpleBall = Make("PurpleBall");
        BallMovimentScript purple = purpleBall.AddComponent<BallMovimentScript>();
        purple.routes = new List<Transform>();

        // The prefab stays inactive; CreatePathsScript instantiates it.
        GameObject route = Make("Route");
        route.AddComponent<routeScript>();
        // A copy's control points stay inside this box: moved to (20, 0) and resized to 8 by 2, it
        // gives points within x 16 to 24 and y -1 to 1.
        route.AddComponent<BoxCollider2D>().size = new Vector2(8, 8);
        Paths = Make("Paths");
        CreatePathsScript paths = Paths.AddComponent<CreatePathsScript>();
        paths.route_original = route;

        GameObject manager = Make("GameManager");
        GameManagerScript gm = manager.AddComponent<GameManagerScript>();
        ball.gmscript = gm;
        Compass = Make("Compass");
        gm.script_rotas = paths;
        gm.ball = ball;
        gm.purpleball = purple;
        gm.compass = Compass;

        Agents = Make("Agents");
        AgentsControllScript agents = Agents.AddComponent<AgentsControllScript>();
        agents.player = Player;
        agents.otherBall = Ball;
        agents.union = purpleBall;
        agents.safeCamera = SafeCamera;
        agents.playerCamera = MainCamera;
        // An eleven-second clip; the tests find the spin over once eleven seconds have passed.
        Agents.AddComponent<AudioSource>().clipLength = 11;

        CompassScript compass = Compass.AddComponent<CompassScript>();
        compass.ball = Ball.transform;
        compass.player = Player.transform;
        Compass.AddComponent<Image>();
        TimeLabel = Make("TimeLabel");
        TimeLabel.AddComponent<UItimeScript>().player = move;
        TimeLabel.AddComponent<Text>();
        // Reassigned so that Program's open and exit commands reach this scene's buttons.
        Buttons = Make("Buttons");
        Buttons.AddComponent<ButtonScripts>();

        // The camera goes first: CreatePathsScript's Awake needs Camera.main.
        foreach (GameObject go in new[] { Player, SafeCamera, Ball, purpleBall, Paths, manager, Agents, Compass, TimeLabel, Buttons })
            go.SetActive(true);
    }

    public static string State()
    {
        string time = Time.time.ToString("F2", CultureInfo.InvariantCulture);
        if (current == "Menu")
            return $"t={time} logo={(Vector2)Logo.transform.position}";
        string compass = "off";
        if (Compass.activeInHierarchy)
        {
            Quaternion r = Compass.transform.rotation;
            // For a turn about z alone, z = sin(a/2) and w = cos(a/2), so 2·atan2(z, w) recovers
            // a: a quarter turn gives z = w ≈ 0.707, printed as 90.0.
            compass = FormattableString.Invariant($"on z={2 * Math.Atan2(r.z, r.w) * 180 / Math.PI:F1} alpha={Compass.GetComponent<Image>().color.a:F3}");
        }
        return $"t={time} player={(Vector2)Player.transform.position} ball={(Vector2)Ball.transform.position}" +
               $" routes={Ball.GetComponent<BallMovimentScript>().routes.Count}/{Paths.GetComponent<CreatePathsScript>().routes.Count}" +
               $" agents={Agents.GetComponent<AgentsControllScript>().astats} label=\"{TimeLabel.GetComponent<Text>().text}\"" +
               $" compass={compass} camera={MainCamera.transform.parent.gameObject.name}";
    }
}
