using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The game's two levels, built in code instead of scene files: only the objects, tags and fields the
// scripts read, with blank placeholder art. Scripts are added in the order their Start calls need.
// The camera sees 9 x 16 units; the pieces sit 3 units apart and steer between x -4.5 and 4.5.
public static class Scenes {
    static readonly AudioClip click = new AudioClip("click");

    public static void MainMenu() {
        Sound();
        GameObject player = Make("MenuPlayer", null, 0, 0);
        MainMenuPlayerScript menuPlayer = player.AddComponent<MainMenuPlayerScript>();
        Show(Make("MenuLeftPiece", player.transform, -1.5f, -5), "piece_blue", 1, 1);
        Show(Make("MenuRightPiece", player.transform, 1.5f, -5), "piece_pink", 1, 1);
        menuPlayer.wallparticle_blue = Show(Make("WallParticleBlue", player.transform, -4, -5, 0, "Untagged", false), "wall_particle_blue", 1, 1);
        menuPlayer.wallParticle_pink = Show(Make("WallParticlePink", player.transform, 4, -5, 0, "Untagged", false), "wall_particle_pink", 1, 1);
        Transform camera = MainCamera(player.transform, 0, 0);
        MainMenuHurdleManagerScript hurdles = Make("MenuHurdleManager", null, 0, 0).AddComponent<MainMenuHurdleManagerScript>();
        hurdles.hurdlesPrefabsRef = HurdlePrefabs();

        UIManagerScript ui = UIManager(player, hurdles.gameObject);
        GameObject menu = ui.mainMenuPanel = Panel("MainMenuPanel", camera, 0, 0, true);
        Button("Play", menu, 0, 2);
        Button("Instruction", menu, 0, 0.5f);
        ui.soundOnSprite = Button("SoundOn", menu, -3, -6);
        ui.soundOffSprite = Button("SoundOff", menu, -3, -6);
        ui.instructionOnSprite = Button("InstructionOn", menu, 3, -6);
        ui.instructionOffSprite = Button("InstructionOff", menu, 3, -6);
        ui.instructionOnAnimator = ui.instructionOnSprite.AddComponent<Animator>();
        ui.instructionOffAnimator = ui.instructionOffSprite.AddComponent<Animator>();
        Button("FacebookShare", menu, -3, -3.5f);
        Button("RateUs", menu, 0, -3.5f);
        Button("PlayCenterButton", menu, 3, -3.5f);
        ui.playCenterPanel = Panel("PlayCenterPanel", menu.transform, 0, -1.5f, false);
        Button("Leaderboard", ui.playCenterPanel, -1.5f, 0);
        Button("AchievementButton", ui.playCenterPanel, 1.5f, 0);
        ui.highScoreLabel = Label("HighScoreLabel", menu.transform, 0, 5, true, "");
        ui.instructionPanel = Show(Panel("InstructionPanel", camera, 0, 0, false), "instructions", 9, 16);
        Button("HideInstruction", ui.instructionPanel, 0, -7);
        ui.instructionPopUp = Label("InstructionPopUp", camera, 0, 3.5f, false, "").gameObject;
        Backgrounds(camera);
    }

    public static void GameScene() {
        Sound();
        Player_Script player = Make("Player", null, 0, 0).AddComponent<Player_Script>();
        player.wallCollisionSound = player.gameObject.AddComponent<AudioSource>();
        player.wallCollisionSound.clip = new AudioClip("wall_hit");
        GameObject left = Piece("LeftPiece", "Left_Object", player.transform, -1.5f, "blue");
        GameObject right = Piece("RightPiece", "Right_Object", player.transform, 1.5f, "pink");
        player.particle_blue = Show(Make("ParticleBlue", left.transform, 0, 0, 0, "Untagged", false), "particle_blue", 2, 2);
        player.particle_pink = Show(Make("ParticlePink", right.transform, 0, 0, 0, "Untagged", false), "particle_pink", 2, 2);
        player.wallParticle_blue = Show(Make("WallParticleBlue", left.transform, 0, 0, 0, "Untagged", false), "wall_particle_blue", 1, 1);
        player.wallParticle_pink = Show(Make("WallParticlePink", right.transform, 0, 0, 0, "Untagged", false), "wall_particle_pink", 1, 1);
        player.playerFollowingParticle_blue = Follower("FollowingParticleBlue", left, "following_blue");
        player.playerFollowingParticle_pink = Follower("FollowingParticlePink", right, "following_pink");
        player.leftObject_OriginalPosition = new Vector3(-1.5f, 0, 0);
        player.rightObject_OriginalPosition = new Vector3(1.5f, 0, 0);
        player.leftObjectXtremeLeft = player.leftObjectLeftPosition = new Vector3(-4.5f, 0, 0);
        player.rightObjectXtremeLeft = new Vector3(-1.5f, 0, 0);
        player.leftObjectXtremeRight = new Vector3(1.5f, 0, 0);
        player.rightObjectXtremeRight = player.RightObjectRightPosition = new Vector3(4.5f, 0, 0);
        player.leftBorderOriginalPosition = new Vector3(-4.75f, 0, 0);
        player.rightBorderOriginalPosition = new Vector3(4.75f, 0, 0);

        // The camera rises with the left piece at x 0, with the controls, borders and labels on it.
        GameObject holder = Make("CameraHolder", null, 0, -7);
        holder.AddComponent<CameraHolder>().piece = left.transform;
        Transform camera = MainCamera(holder.transform, 0, 5);
        TouchManager_Script touch = camera.gameObject.AddComponent<TouchManager_Script>();
        camera.gameObject.AddComponent<CameraShaker>();
        touch.leftObject = left;
        touch.rightObject = right;
        player.leftButtonControl = touch.leftButton = TouchButton("LeftButton", camera, -2.25f);
        player.rightButtonControl = touch.rightButton = TouchButton("RightButton", camera, 2.25f);
        player.leftBorder1 = Show(Make("LeftBorder1", camera, -4.75f, 4, 10), "border", 0.5f, 8);
        player.leftBorder2 = Show(Make("LeftBorder2", camera, -4.75f, -4, 10), "border", 0.5f, 8);
        player.rightBorder1 = Show(Make("RightBorder1", camera, 4.75f, 4, 10), "border", 0.5f, 8);
        player.rightBorder2 = Show(Make("RightBorder2", camera, 4.75f, -4, 10), "border", 0.5f, 8);
        player.currentScoreLabel = Label("ScoreLabel", camera, 0, 6.5f, false, "0");
        player.currentScoreLabel.gameObject.AddComponent<Animator>();
        // The tutorial: hold left, hold right, hold both, release, then the StartGameI button.
        string[] steps = { "hold_left", "hold_right", "hold_both", "release", "start" };
        touch.instructionObjects = steps.Select((step, i) => Show(Make("Instruction" + (i + 1), camera, 0, 2, 10, "Untagged", false), "instruction_" + step, 6, 3)).ToArray();
        touch.instructionObjects[4].AddComponent<ObjectTransformation>();
        Button("StartGameI", touch.instructionObjects[4], 0, -3);

        HurdleManager_Script hurdles = Make("HurdleManager", null, 0, 0).AddComponent<HurdleManager_Script>();
        hurdles.hurdlesPrefabsRef = HurdlePrefabs();
        hurdles.camera = camera.GetComponent<tk2dCamera>();
        hurdles.blackBackground = new Color(0.1f, 0.1f, 0.1f);
        hurdles.cyanBackground = new Color(0, 0.6f, 0.7f);
        hurdles.yellowBackground = new Color(0.95f, 0.8f, 0.2f);
        // One placeholder per colour scheme's sprite field, named after the field.
        foreach (FieldInfo field in typeof(HurdleManager_Script).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            field.SetValue(hurdles, new Sprite(field.Name, field.Name.Contains("Hurdle") ? 4 : field.Name.Contains("Big") ? 5 : field.Name.Contains("Small") ? 1.5f : field.Name.Contains("Line") ? 9 : 0.5f, field.Name.Contains("Line") ? 0.2f : field.Name.Contains("Border") ? 8 : 1));
        tk2dTextMesh speedUp = Label("SpeedUpObject", camera, 0, 2, false, "Speed Up!!");
        speedUp.gameObject.AddComponent<InstructionPopUpListener>();
        Animator popUp = speedUp.gameObject.AddComponent<Animator>();
        popUp.eventName = "InstructionPopUpEventListener";
        popUp.eventTime = 1;
        hurdles.speedIncreasingLineRef = Show(Make("SpeedLine", hurdles.transform, 0, 0, 0, "SpeedLine", false), "blackLine", 9, 0.2f);
        Trigger(hurdles.speedIncreasingLineRef, 10, 0.5f);
        hurdles.speedIncreasingLineRef.AddComponent<SpeedLine_Script>().speedupText = speedUp.gameObject;

        UIManagerScript ui = UIManager(player.gameObject, hurdles.gameObject);
        ui.mainMenuPanel = Make("MainMenuPanel", camera, 0, 0, 10, "Untagged", false);
        ui.instructionPanel = Make("InstructionPanel", camera, 0, 0, 10, "Untagged", false);
        GameObject over = ui.gameOverPanel = Panel("GameOverPanel", camera, 0, 0, false);
        Button("Replay", over, 0, 1);
        Button("MainMenu", over, -2.5f, -1.5f);
        Button("Back", over, 2.5f, -1.5f);
        Button("FacebookShare", over, -3, -3.5f);
        Button("Leaderboard", over, 0, -3.5f);
        Button("AchievementButton", over, 3, -3.5f);
        ui.currentScoreLabel = Label("GameOverScoreLabel", over.transform, 0, 5, false, "");
        ui.highScoreLabel = Label("GameOverBestLabel", over.transform, 0, 4, false, "");
        ui.particle_BluePrefeb = Show(Make("HighScoreParticleBlue", null, 0, 0, 0, "Untagged", false), "particle_blue", 2, 2);
        ui.particle_PinkPrefeb = Show(Make("HighScoreParticlePink", null, 0, 0, 0, "Untagged", false), "particle_pink", 2, 2);
        Backgrounds(camera);
    }

    static void Sound() {
        Make("Utility", null, 0, 0).AddComponent<Utility>();
        GameObject sound = Make("SoundManager", null, 0, 0);
        sound.AddComponent<AudioSource>();
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.menuMusic = new AudioClip("menu_music");
        manager.gamePlayMusic = new AudioClip("game_music");
        manager.hurdleCollisionMusic = new AudioClip("hurdle_hit");
        manager.wallCollisionMusic = new AudioClip("wall_hit");
    }

    // The main camera with a Hurdle_Resetter trigger below its view.
    static Transform MainCamera(Transform parent, float x, float y) {
        GameObject camera = Make("Main Camera", parent, x, y, -10, "MainCamera");
        Camera view = camera.AddComponent<Camera>();
        view.orthographicSize = 8;
        view.backgroundColor = new Color(0.1f, 0.1f, 0.1f);
        camera.AddComponent<tk2dCamera>();
        camera.AddComponent<FixedRatio>();
        Trigger(Make("HurdleResetter", camera.transform, 0, -12, 10, "Hurdle_Resetter"), 20, 2);
        return camera.transform;
    }

    static UIManagerScript UIManager(GameObject player, GameObject hurdleManager) {
        UIManagerScript ui = Make("UIManager", null, 0, 0).AddComponent<UIManagerScript>();
        ui.player = player;
        ui.hurdleManager = hurdleManager;
        ui.transectionObject = Show(Make("Transition", null, 0, 0, -5, "Untagged", false), "transition", 9, 16);
        return ui;
    }

    // The five hurdle prefabs, kept inactive. Left alone the pieces hit the mid hurdles and the big
    // triangles; spreading passes the mid ones, steering away passes a big triangle, and the small
    // triangle by the left wall is hit only by a piece steered to that wall.
    static List<GameObject> HurdlePrefabs() {
        return new List<GameObject> {
            Hurdle("Hurdle_1", "Hurdle", 0, 4), Hurdle("Hurdle_2", "Hurdle", 0, 4),
            Hurdle("Triangle_Big_Left", "Hurdle", -2.5f, 5), Hurdle("Triangle_Big_Right", "Hurdle", 2.5f, 5),
            Hurdle("Triangle_Small", "Hurdle", -4.5f, 1.5f)
        };
    }

    // A hurdle with its point trigger across the whole lane, just past it.
    static GameObject Hurdle(string name, string tag, float x, float width) {
        GameObject hurdle = Show(Make(name, null, x, 0, 0, tag, false), name, width, 1);
        hurdle.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
        hurdle.AddComponent<Hurdle_Script>();
        GameObject point = Make("Point", hurdle.transform, -x, 1.5f);
        Trigger(point, 10, 0.5f);
        point.AddComponent<PointObject_Script>();
        return hurdle;
    }

    static GameObject Piece(string name, string tag, Transform player, float x, string colour) {
        GameObject piece = Show(Make(name, player, x, -7, 0, tag), "piece_" + colour, 1, 1);
        piece.AddComponent<CircleCollider2D>().radius = 0.5f;
        piece.AddComponent<Animator>();
        return piece;
    }

    static GameObject Follower(string name, GameObject target, string sprite) {
        GameObject particle = Show(Make(name, null, 0, 0), sprite, 1, 1);
        particle.AddComponent<ParticleObjectScript>().targetObject = target.transform;
        return particle;
    }

    // A touch button covering its half of the view.
    static GameObject TouchButton(string tag, Transform camera, float x) {
        GameObject button = Show(Make(tag, camera, x, 0, 12, tag), tag == "LeftButton" ? "left_touch_area" : "right_touch_area", 4.5f, 16);
        button.AddComponent<BoxCollider>().size = new Vector3(4.5f, 16, 1);
        return button;
    }

    static GameObject Button(string tag, GameObject panel, float x, float y) {
        GameObject button = Show(Make(tag, panel.transform, x, y, 0, tag), tag + "_button", 2, 1);
        button.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
        button.AddComponent<AudioSource>();
        button.AddComponent<ButtonScript>().OnbuttonPress = click;
        return button;
    }

    static GameObject Panel(string name, Transform parent, float x, float y, bool active) {
        GameObject panel = Make(name, parent, x, y, 9, "Untagged", active);
        panel.AddComponent<ObjectTransformation>();
        return panel;
    }

    static tk2dTextMesh Label(string name, Transform parent, float x, float y, bool active, string text) {
        tk2dTextMesh label = Make(name, parent, x, y, 9, "Untagged", active).AddComponent<tk2dTextMesh>();
        label.text = text;
        return label;
    }

    // Two background tiles that wrap around the camera.
    static void Backgrounds(Transform camera) {
        Sprite[] backgrounds = { new Sprite("background_3x2", 9, 16), new Sprite("background_16x9", 9, 16), new Sprite("background_5x3", 9, 16), new Sprite("background_8x5", 9, 16), new Sprite("background_4x3", 9, 16) };
        for (int i = 0; i < 2; i++) {
            GameObject tile = Make("Background" + (i + 1), null, 0, 16 * i, 5);
            tile.AddComponent<SpriteRenderer>();
            tile.AddComponent<LoadBackground>().backgrounds = backgrounds;
            ObjectResetter_Script resetter = tile.AddComponent<ObjectResetter_Script>();
            resetter.focusedCamera = camera;
            resetter.numOfObjects = 2;
        }
    }

    static void Trigger(GameObject owner, float width, float height) {
        BoxCollider2D trigger = owner.AddComponent<BoxCollider2D>();
        trigger.size = new Vector2(width, height);
        trigger.isTrigger = true;
    }

    static GameObject Show(GameObject owner, string sprite, float width, float height) {
        owner.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite, width, height);
        return owner;
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z = 0, string tag = "Untagged", bool active = true) {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }
}
