/*
 * Builds the ride scene shared by City, Forest and Snow. It makes hidden win and game-over panels,
 * control layouts and a progress slider under the canvas. It then adds a GameManager carrying the
 * scene singletons and a road of collider points along z, with finish points past them. A route
 * object lists Start plus each route's points, and the selected bike is made after it. A barrier,
 * a car and a coin finish the scene.
 */
using UnityEngine;
using UnityEngine.UI;

// The ride scene, built under the names City, Forest and Snow: one layout, the road laid along z.
public static class Ride
{
    // The routes CountDistance measures (LookAt's Level3, Level7 and Level12), each ending at its finish.
    static readonly int[][] Routes =
    {
        new[] { 1, 3, 2, 23, 4, 5, 10, 9, 16, 13, 111 },
        new[] { 1, 2, 14, 15, 13, 16, 8, 17, 511 },
        new[] { 1, 12, 10, 7, 8, 16, 11, 22, 1011 },
    };

    public static void Scene()
    {
        Transform canvas = Build.Node("PlayModeCanvas").transform;
        Build.Node("Glass", canvas, false);
        Transform win = Build.Node("WinPane", Build.Node("WinPanel", canvas, false).transform).transform;
        Build.Label("Title", win, "Level Complete");
        Build.Node("Stars", win);
        // Win panel children: Title 0, Stars 1, Task 2, Reward 3. On the game-over panel Reward
        // comes before Stars.
        Score("Task", win, 1);
        Score("Reward", win, 2);
        Transform over = Build.Node("GameOverPane", Build.Node("GameOverPanel", canvas, false).transform).transform;
        Build.Label("Title", over, "Game Over");
        Score("Reward", over, 2);
        Build.Node("Stars", over);
        Build.Label("Message", over, "Watch a video to continue");
        Build.Tap("Video", over, () =>
        {
            if (!AdsManager.Instent) return;
            // LoaderPanel is created further down, which works because this lookup only runs when
            // the button is clicked; the video is skipped while AdsManager.Instent is unset.
            canvas.Find("LoaderPanel").gameObject.SetActive(true);
            AdsManager.Instent.GooglShowRewardBasedVideo(0);
        });
        // Home and Restart get no listener here.
        Build.Tap("Home", over);
        Build.Tap("Restart", over);
        Build.Node("Wait", over, false);
        Build.Node("Loading", over, false);
        Build.Node("LoaderPanel", canvas, false);
        Build.Dialog("NoInterNetConnectionPanel", canvas);
        // Twelve hidden nodes named 3 to 14.
        for (int i = 3; i <= 14; i++) Build.Node(i.ToString(), canvas, false);
        Controls("ByButton", canvas, true, "gas", "brake", "left", "right");
        // These layouts have only gas and brake, so left and right presses fail while one of them
        // is the active layout.
        foreach (string layout in new[] { "ByTilt", "ByButtonGas", "ByTiltGas" }) Controls(layout, canvas, false, "gas", "brake");
        Transform slider = Build.Add<Slider>("Slider", canvas).transform;
        string[] marks = { "Start", "Ten", "Half", "Checkpoint", "Near", "Finish" };
        // Even positions start shown: Start, Half and Near; Ten, Checkpoint and Finish start
        // hidden.
        for (int i = 0; i < marks.Length; i++) Build.Node(marks[i], slider, i % 2 == 0);
        GameObject arrow = Build.Node("Arrow", canvas);
        Text checkpoint = Build.Label("CheckpointText", canvas, "Checkpoint");
        GameObject point = Build.Node("Point", canvas, false);

        GameObject manager = Build.Node("GameManager");
        SceneController scene = manager.AddComponent<SceneController>();
        // taskScore starts at 0, so a win pays 500 unless it is raised to 1 or 2.
        scene.TaskCompleteScore = new[] { 500, 1000, 1500 };
        scene.CheckpointText = checkpoint;
        scene.point = point;
        manager.AddComponent<CanvasManager>();
        manager.AddComponent<InputSystem>();
        manager.AddComponent<LevelManager>();

        // Road point n lies at z = 100 n; each finish just past the last point of the routes that end there.
        Transform level = Build.Node("Level").transform;
        // Point "23" sits at z 2300; the numbers 18 to 21 get no point.
        foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 22, 23 })
            Place(n.ToString(), level, 100 * n, "RoadPoint", true);
        // Finish points are tagged "Level" and start hidden; "511" lies at z 1750, 50 past point
        // 17 of the route that ends there.
        foreach (var (name, z) in new[] { ("111", 1250), ("211", 750), ("411", 850), ("511", 1750), ("811", 950), ("1011", 2250), ("1211", 1450) })
            Place(name, level, z, "Level", false);

        // Made before the bike: CountDistance.Start must sum the route before LookAt.Start reads it.
        GameObject routes = Build.Node("Route");
        GameObject start = Build.Node("Start", routes.transform);
        CountDistance route = routes.AddComponent<CountDistance>();
        route.levelNo = new CountDistance.LevelNo[Routes.Length];
        for (int r = 0; r < Routes.Length; r++)
        {
            // One extra slot for Start: route 1's nine ids give ten points.
            var points = new GameObject[Routes[r].Length + 1];
            points[0] = start;
            // Each id in Routes must name a child of Level, or Find returns null; all the listed
            // ids are created above.
            for (int i = 0; i < Routes[r].Length; i++) points[i + 1] = level.Find(Routes[r][i].ToString()).gameObject;
            route.levelNo[r] = new CountDistance.LevelNo { Points = points };
        }

        Build.Node("LastPosition");
        // The name includes a trailing space, so a path lookup must include it too.
        Build.Node("RMCMainCamera ");
        // The stored SelectedBike index is used as given; 0 when none is saved.
        Bike(PlayerPrefs.GetInt("SelectedBike", 0), arrow);

        // A SideCollider-tagged barrier 5 to the right of z 200 triggers CrashScript.
        Place("Barrier", null, 200, "SideCollider", true, 5).AddComponent<CrashScript>();
        // The car sits 3 to the left at z 300, with a collider child named "body".
        GameObject car = Place("Car", null, 300, null, true, -3);
        car.AddComponent<RVP.FollowAI>();
        Build.Node("body", car.transform, true, null, typeof(Collider));
        Build.Node("Coin").AddComponent<CoinRotation>().rotation = 5;
    }

    static void Bike(int index, GameObject arrow)
    {
        GameObject bike = Build.Node("Bike" + index);
        Build.Upgrades(bike, index);
        bike.AddComponent<Collider>();
        var rider = bike.AddComponent<RMCRealisticMotorcycleController>();
        // Wheels sit 0.7 ahead and behind at height 0.3 with radius 0.3, so their lowest point is
        // at the bike's base.
        rider.FrontWheelCollider = Wheel("FrontWheelCollider", bike.transform, 0.7f);
        rider.RearWheelCollider = Wheel("RearWheelCollider", bike.transform, -0.7f);
        rider.FrontWheelTransform = Build.Node("FrontWheel", bike.transform).transform;
        rider.RearWheelTransform = Build.Node("RearWheel", bike.transform).transform;
        rider.Fender = Build.Node("Fender", bike.transform).transform;
        rider.SteeringHandlebar = Build.Node("SteeringHandlebar", bike.transform).transform;
        rider.COM = Build.Node("COM", bike.transform).transform;
        rider.COM.localPosition = new Vector3(0, 0.3f, 0);
        rider.chassis = Build.Node("Chassis", bike.transform);
        rider.gearSpeed = new float[] { 0, 20, 40, 60, 80, 100 };
        // Matches the six entries of gearSpeed and of engineTorqueCurve.
        rider.totalGears = 6;
        rider.engineTorqueCurve = new AnimationCurve[6];
        for (int g = 0; g < 6; g++)
            rider.engineTorqueCurve[g] = new AnimationCurve(new Keyframe(20 * g, 1), new Keyframe(20 * g + 40, 0.5f), new Keyframe(20 * g + 80, 0));
        rider.racetime = new float[12];
        // Twelve race times of 120 each.
        for (int i = 0; i < 12; i++) rider.racetime[i] = 120;
        rider.engineClip = Clip("engine");
        rider.skidClip = Clip("skid");
        rider.engineStartClip = Clip("engineStart");
        rider.crashClips = new[] { Clip("crash") };
        rider.gearShiftingClips = new[] { Clip("gearShift") };
        rider.normalExhaustGas = new ParticleEmitter[0];
        rider.heavyExhaustGas = new ParticleEmitter[0];
        Build.Node("LookAt", bike.transform, true, null, typeof(Collider)).AddComponent<LookAt>().Arrow = arrow;
        // The guard carries the same SideCollider tag as the barrier.
        Build.Node("Guard", bike.transform, true, "SideCollider", typeof(Collider));
    }

    // child 0 a title; child 1 holds an icon, then the Texts the scripts write at children 1 (and 2).
    static void Score(string name, Transform parent, int texts)
    {
        Transform row = Build.Node(name, parent).transform;
        Build.Label("Title", row, name);
        Transform box = Build.Node("Box", row).transform;
        Build.Node("Icon", box);
        // Counting from 1 gives each Value the same number as its child index, since Icon is child
        // 0.
        for (int i = 1; i <= texts; i++) Build.Label("Value" + i, box);
    }

    static void Controls(string name, Transform parent, bool active, params string[] buttons)
    {
        Transform layout = Build.Node(name, parent, active).transform;
        foreach (string button in buttons) Build.Tap(button, layout);
    }

    static GameObject Place(string name, Transform parent, float z, string tag, bool active, float x = 0)
    {
        GameObject go = Build.Node(name, parent, active, tag, typeof(Collider));
        // With a null parent the local position is the world position.
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    static WheelCollider Wheel(string name, Transform bike, float z)
    {
        WheelCollider wheel = Build.Add<WheelCollider>(name, bike);
        wheel.radius = 0.3f;
        wheel.transform.localPosition = new Vector3(0, 0.3f, z);
        return wheel;
    }

    /// <summary>
    /// A one-second silent mono clip: 44100 samples at 44100 Hz, not streamed.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
}
