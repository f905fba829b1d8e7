// The engine's host part: builds the scene that the scripts' public fields name, as a scene load
// would, before any Awake runs.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static readonly Color Red = new Color(.9372f, .2352f, .247f, 1);

    /// <summary>Empties the engine (reloading the prefs file) and builds the scene.</summary>
    public static void Build()
    {
        // Reset comes first so a rebuild starts from an empty object list with no leftover
        // coroutines or invokes, and with prefs reloaded.
        EngineHost.Reset();

        var gm = Make("GameManager").AddComponent<GameManager>();
        var ui = Make("UIManager").AddComponent<UIManager>();
        var sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        var sm = sound.AddComponent<SoundManager>();
        sm.Clips = new[] { "Music", "WallHit", "BlackHole", "DeathZone", "Merge", "PickBall", "LevelUp" }.Select(n => new AudioClip { name = n }).ToArray();
        Make("AdColonyAds").AddComponent<AdColonyAds>();
        var analytics = Make("Analytics");
        analytics.AddComponent<GoogleAnalyticsV3>();
        analytics.AddComponent<Analytics>();
        var lc = Make("LevelController").AddComponent<LevelController>();
        // These are parallel arrays: achievementIds[i] unlocks once the level reached is at least
        // achievementLevels[i], so reaching level 10 unlocks the first two. The loop runs over
        // achievementIds' length, so achievementLevels must be at least as long.
        lc.achievementIds = new[] { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3" };
        lc.achievementLevels = new[] { 2, 10, 130 };
        Make("ReklamScript").AddComponent<ReklamScript>();
        var pooler = Make("Pooler").AddComponent<NewObjectPooler>();
        // The pooled template starts inactive, so it takes no part in the running scene.
        pooler.pooledObject = Make("Trail", active: false);
        pooler.pooledObject.AddComponent<SpriteRenderer>();
        Make("Shares").AddComponent<Shares>();

        // Menus and in-game UI.
        gm.mainMenu = Make("MainMenu");
        // Part makes a child object and returns its new component, so these fields hold the
        // component, not the object.
        gm.mmLevel = Part<Text>("MainMenuLevel", gm.mainMenu);
        gm.mmTriangle = Part<Button>("PlayButton", gm.mainMenu);
        gm.advertisment = Make("RemoveAdsButton", gm.mainMenu);
        ui.bottomGRP = Part<Animator>("BottomGroup", gm.mainMenu);
        ui.soundIMGOpened = Make("SoundOn", ui.bottomGRP.gameObject);
        ui.soundIMGClosed = Make("SoundOff", ui.bottomGRP.gameObject);
        gm.upDown = Make("UpDown");
        gm.upDown.AddComponent<Animator>();
        gm.upDown.AddComponent<UpDownMenu>();
        gm.udLevelTxt = Part<Text>("UpDownLevel", gm.upDown);
        gm.udBackIMG = Part<Image>("BackArrow", gm.upDown);
        gm.udForwardIMG = Part<Image>("ForwardArrow", gm.upDown);
        gm.mmMenu = Part<Button>("MenuButton", gm.upDown);
        ui.advertisingDownText = Part<Text>("AdvertisingDownCount", gm.upDown);
        gm.rightUpButtons = Make("RightUpButtons");
        gm.restartButton = Make("RestartButton", gm.rightUpButtons);
        gm.startTransition = Part<Animator>("Transition");
        gm.levelUpCountAnim = Part<Animator>("LevelUpCount");
        gm.levelUpBGAnim = Part<Animator>("LevelUpBG");
        gm.levelUpText = Part<Text>("LevelUpText", gm.levelUpCountAnim.gameObject);
        gm.advertisingCount = 3;

        // Frame wakes only scripts on objects active in the hierarchy, so CreditsEvent gets no
        // Awake or Start until this panel is activated. The advertising panel and connecting text
        // below start hidden the same way.
        ui.CreditsPanel = Make("CreditsPanel", active: false);
        var credits = Make("Credits", ui.CreditsPanel);
        ui.creditsAnim = credits.AddComponent<Animator>();
        credits.AddComponent<CreditsEvent>();
        ui.creditsText = Make("CreditsText", credits);
        ui.finishedText = Make("FinishedText", credits);
        ui.advertisingPanel = Make("AdvertisingPanel", active: false);
        ui.advertisingAnim = ui.advertisingPanel.AddComponent<Animator>();
        ui.advertisingText = Part<Text>("AdvertisingCount", ui.advertisingPanel);
        ui.connectingText = Make("ConnectingText", active: false);

        // Hints: the tutorial hand and cursor, and the aim cursor.
        gm.tutorialHandGO = Make("TutorialHand", active: false);
        gm.tutorialHand = gm.tutorialHandGO.AddComponent<Animator>();
        gm.tutorialCursorParent = Make("TutorialCursor", active: false);
        // Fifteen dots per cursor, all children of one parent, so activating or hiding the parent
        // shows or hides them together; the array keeps them in order 0 to 14.
        gm.tutorialCursors = Enumerable.Range(0, 15).Select(i => Make("TutorialDot" + i, gm.tutorialCursorParent)).ToArray();
        gm.aimParentCursor = Make("AimCursor", active: false);
        gm.aimCursors = Enumerable.Range(0, 15).Select(i => Make("AimDot" + i, gm.aimParentCursor)).ToArray();

        // The board: side walls, a corner wall, the black hole and the death zone around them.
        Wall("LeftWall", "Wall", null, -3, 0, 0.4f, 10, 0);
        // Side walls stand at x ±3, 0.4 wide and 10 tall, so their inner faces are at ±2.8. The
        // corner wall is a 1.2 square turned 45 degrees near the top right.
        Wall("RightWall", "Wall", null, 3, 0, 0.4f, 10, 0);
        Wall("CornerWall", "CornerWall", null, 2.5f, 4.5f, 1.2f, 1.2f, 45);
        var hole = Make("BlackHole", tag: "BlackHole");
        hole.AddComponent<CircleCollider2D>();
        hole.AddComponent<SpriteRenderer>().sortingOrder = 3;
        var zone = Make("DeathZone", tag: "DeathZone");
        var zoneBox = zone.AddComponent<BoxCollider2D>();
        // The zone spans x -3.2 to 3.2, out to the walls' outer faces (3 + 0.2), and is as tall as
        // they are. As a trigger it reports overlaps without pushing balls.
        zoneBox.size = new Vector2(6.4f, 10);
        zoneBox.isTrigger = true;

        // 130 levels of two balls; level 1 is the tutorial, level 2 has the moving walls.
        gm.LevelandGameObjects = new GameObjectInLevels[130];
        for (int n = 1; n <= 130; n++)
        {
            // Level n sits at index n - 1; each level root starts inactive, so its balls' scripts
            // wait to wake until it is activated.
            var level = Make("Level" + n, active: false);
            // Level 1's balls sit at (1, 3) and (-1, 3), every other level's at (1.5, -3) and
            // (-1.5, -3), local to the level root.
            var balls = new[] { Ball(level, n, 1, n == 1 ? 1 : 1.5f, n == 1 ? 3 : -3), Ball(level, n, 2, n == 1 ? -1 : -1.5f, n == 1 ? 3 : -3) };
            gm.LevelandGameObjects[n - 1] = new GameObjectInLevels(level, balls);
        }
        // activeObjects[0] is Ball1, since the balls array is passed in that order.
        gm.LevelandGameObjects[0].activeObjects[0].GetComponent<Ball>().tutorialFirstBall = true;
        var level2 = gm.LevelandGameObjects[1].level;
        // The moving walls are children of level 2, so they are active in the hierarchy only while
        // that level is.
        var pingPong = Wall("PingPongWall", "Wall", level2, 0, 4.2f, 1, 0.2f, 0).AddComponent<PingPong>();
        pingPong.pongX = 2;
        pingPong.pongSpeed = 1;
        // The slider wall sits at the local origin of a Slider holder placed at (0, 2.5) in level
        // 2.
        var slider = Wall("SliderWall", "Wall", Make("Slider", level2, 0, 2.5f), 0, 0, 1, 0.2f, 0).AddComponent<PingPongPosition>();
        slider.xPosRight = 1.5f;
        slider.xPosLeft = -1.5f;
        slider.speed = 1;
        slider.right = true;
        slider.waitTimeRight = slider.waitTimeLeft = slider.waitTimeStart = 0.5f;
        var swing = Wall("SwingWall", "Wall", level2, -1.8f, 1.5f, 1, 0.2f, 0).AddComponent<PingPongRotation>();
        swing.xPosRight = 45;
        swing.xPosLeft = -45;
        swing.speed = 90;
        swing.right = true;
        swing.waitTimeRight = swing.waitTimeLeft = swing.waitTimeStart = 0.5f;
        Wall("SpinnerWall", "Wall", level2, 1.8f, 1.5f, 1, 0.2f, 0).AddComponent<Rotation>().speed = 1;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when there is none; activation is applied last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Part<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The angle is in degrees about z. The wall also gets a child named name + "Shake" carrying an
    /// Animator and WallShake, and is returned so callers can add movement scripts.
    /// </summary>
    static GameObject Wall(string name, string tag, GameObject parent, float x, float y, float width, float height, float angle)
    {
        var wall = Make(name, parent, x, y, tag: tag);
        wall.transform.eulerAngles = new Vector3(0, 0, angle);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        wall.AddComponent<Wall>();
        var shake = Make(name + "Shake", wall);
        shake.AddComponent<Animator>();
        shake.AddComponent<WallShake>();
        return wall;
    }

    static GameObject Ball(GameObject level, int n, int i, float x, float y)
    {
        var ball = Make($"Level{n}Ball{i}", level, x, y, tag: "PassiveBall");
        // Balls get scale 0.6 on every axis and a kinematic Rigidbody2D; the red sprite is a
        // child, so the ball object itself has no renderer.
        ball.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        ball.AddComponent<Ball>();
        ball.AddComponent<BulletFireScript>();
        ball.AddComponent<Rigidbody2D>().isKinematic = true;
        ball.AddComponent<CircleCollider2D>();
        Part<SpriteRenderer>($"Level{n}Ball{i}Sprite", ball).color = Red;
        return ball;
    }
}
