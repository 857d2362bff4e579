// The engine's part of the start: the assets that the scripts load by path (built in code in place
// of the editor's files) and the two levels.
using UnityEngine;

/// <summary>
/// Builds the prefabs through Host.prefab and registers level builders through Host.addLevel;
/// Program.Main calls addAssets, then addLevels, before it loads level1.
/// </summary>
public static class Prefabs {
    /// <summary>
    /// Every UI object goes on this layer, and addCameras splits drawing on it: the game camera
    /// draws all other layers, the UI camera only this one.
    /// </summary>
    public const int UILayer = 5;
    public const string TrackingId = "UA-0000000-1";

    public static void addAssets() {
        GameObject player = Host.prefab("player");
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<PlayerController>();
        Host.prefab("weapon").AddComponent<Weapon>();

        GameObject fade = Host.prefab("fade_layer");
        // child copies its parent's layer when it is made, so each root's layer is set before its
        // children are added, which puts the whole prefab on the UI layer.
        fade.layer = UILayer;
        // Each quad call builds a new mesh, so no two objects share one.
        fade.AddComponent<MeshFilter>().mesh = quad();
        fade.AddComponent<ColorMesh>();

        GameObject box = Host.prefab("MessageBox");
        box.layer = UILayer;
        MessageBox messageBox = box.AddComponent<MessageBox>();
        GameObject background = child(box, "Background");
        // Stretches the unit quad to 2 units wide and 1 unit tall.
        background.transform.localScale = new Vector3(2f, 1f, 1f);
        background.AddComponent<MeshFilter>().mesh = quad();
        messageBox._background = background.AddComponent<ColorMesh>();
        messageBox._text = text(box);

        GameObject button = Host.prefab("StretchableButton");
        button.layer = UILayer;
        StretchableButton stretchable = button.AddComponent<StretchableButton>();
        button.AddComponent<tk2dUIItem>();
        button.AddComponent<BoxCollider>();
        // Text sits under Content, and Background is a separate child of the button.
        stretchable.Content = child(button, "Content");
        stretchable.Text = text(stretchable.Content);
        GameObject buttonBackground = child(button, "Background");
        buttonBackground.AddComponent<MeshFilter>().mesh = quad();
        stretchable.Background = buttonBackground.AddComponent<ColorMesh>();

        // The HUD prefab is built last, after the prefabs above.
        addHud();
    }

    static void addHud() {
        GameObject root = Host.prefab("hud");
        root.layer = UILayer;
        PlayerHud hud = root.AddComponent<PlayerHud>();
        hud._playerHud = child(root, "PlayerHud");
        hud._startMessage = child(root, "StartMessage");
        hud._playerArrow = child(root, "Arrow").AddComponent<PlayerArrow>();
        // The first display gives the shown slot, the second the hidden one.
        hud._weapons = new WeaponDisplay[2];
        // Display i sits at x = 1 + i and is scaled by 1 - 0.5i: slot 0 at (1, 0.5) with scale 1,
        // slot 1 at (2, 0.5) with scale 0.5.
        for (int i = 0; i < 2; i++) {
            GameObject display = child(hud._playerHud, "Weapon" + i);
            display.transform.localPosition = new Vector3(1f + i, 0.5f, 0f);
            display.transform.localScale = new Vector3(1f - 0.5f * i, 1f - 0.5f * i, 1f);
            hud._weapons[i] = display.AddComponent<WeaponDisplay>();
        }
        // The health bar becomes a child named HealthBar of the panel object.
        hud._healthBar = progressBar(hud._playerHud);
        hud._screamFull = child(hud._playerHud, "ScreamFull").AddComponent<tk2dClippedSprite>();
        hud._screamEmpty = child(hud._playerHud, "ScreamEmpty").AddComponent<tk2dSprite>();
        hud._screamParticlesFull = child(hud._playerHud, "ScreamParticles").AddComponent<ParticleSystem>();
        hud._hpParticlesRegen = child(hud._playerHud, "RegenParticles").AddComponent<ParticleSystem>();
        hud._faceSprite = child(hud._playerHud, "Face").AddComponent<tk2dSprite>();
        hud._faceSprite.SetSprite("face_x");
        hud._ownershipBadge = child(hud._playerHud, "Badge").AddComponent<tk2dSprite>();
    }

    // A bar drawn by its sliced sprite until its Start hands it to the scalable texture.
    public static ProgressBar progressBar(GameObject parent) {
        GameObject bar = child(parent, "HealthBar");
        ProgressBar progressBar = bar.AddComponent<ProgressBar>();
        // The bar gets a speed of 1; the sliced sprite and the texture are both children of the
        // bar.
        progressBar._speed = 1f;
        progressBar._sprite = child(bar, "Sprite").AddComponent<tk2dSlicedSprite>();
        GameObject texture = child(bar, "Texture");
        // Unlike the quads above, this MeshFilter is given no mesh here.
        texture.AddComponent<MeshFilter>();
        progressBar._scalableTexture = texture.AddComponent<ScalableTexture>();
        return progressBar;
    }

    public static void addLevels() {
        // The lambda is only registered here; its objects are created when the level loads.
        Host.addLevel("level1", () => {
            addCameras();
            // The start spawn sits at the origin with _enterSide 1.
            addSpawn("start", new Vector3(0f, 0f, 0f), 1f);
            Coin coin = new GameObject("Coin").AddComponent<Coin>();
            coin.transform.position = new Vector3(2f, 0f, 0f);
            // Under the coin at its local origin, the trigger shares the coin's position (x 2) and
            // is destroyed along with it; _parent links it back to the coin.
            addTrigger<CoinTrigger>("CoinTrigger", coin.gameObject)._parent = coin;
            // With no parent, the trigger is made at the origin and then moved to x 4; its zoom
            // target is 0.5.
            CameraTrigger zoom = addTrigger<CameraTrigger>("CameraTrigger", null);
            zoom.transform.position = new Vector3(4f, 0f, 0f);
            zoom._useZoom = true;
            zoom._zoomFactor = 0.5f;
            ExitArea exit = addTrigger<ExitArea>("Exit", null);
            exit.transform.position = new Vector3(6f, 0f, 0f);
            // The exit at x 6 leads to level2 and its "door" spawn.
            exit._levelToLoad = "level2";
            exit._levelSpawnId = "door";
        });
        Host.addLevel("level2", () => {
            addCameras();
            addSpawn("start", new Vector3(0f, 0f, 0f), 1f);
            // The door spawn at x 20 has _enterSide -1, the sign opposite to the start spawn's.
            addSpawn("door", new Vector3(20f, 0f, 0f), -1f);
        });
    }

    // Game camera (all layers but UI) with its follow, UI camera, and the GameController.
    public static GameController addCameras() {
        GameObject gameCamera = new GameObject("GameCamera");
        // At z -10, the camera sits in front of the level objects at z 0.
        gameCamera.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = gameCamera.AddComponent<Camera>();
        // 1 << 5 is 32, so the mask keeps every bit except bit 5.
        camera.cullingMask = ~(1 << UILayer);
        gameCamera.AddComponent<tk2dCamera>();
        gameCamera.AddComponent<CameraFollow>();

        GameObject uiCamera = new GameObject("UICamera");
        // The UI camera sits at y 100, apart from the game camera, and draws only the UI layer.
        uiCamera.transform.position = new Vector3(0f, 100f, -10f);
        Camera ui = uiCamera.AddComponent<Camera>();
        ui.cullingMask = 1 << UILayer;
        uiCamera.AddComponent<tk2dCamera>();

        // GameController.Start uses these fields: the UI camera's tk2dCamera to create a HUD per
        // player index, and the tracking id to set up analytics.
        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        controller._gameCamera = camera;
        controller._UICamera = ui;
        controller._trackingId = TrackingId;
        return controller;
    }

    public static PlayerSpawn addSpawn(string id, Vector3 position, float side) {
        PlayerSpawn spawn = new GameObject("Spawn_" + id).AddComponent<PlayerSpawn>();
        spawn.transform.position = position;
        spawn._spawnId = id;
        spawn._enterSide = side;
        return spawn;
    }

    // An object with a 2D collider and T, under parent when one is given.
    public static T addTrigger<T>(string name, GameObject parent) where T : Component {
        // With a parent, the object goes through child and takes the parent's layer; without one,
        // it is a new root at the origin.
        GameObject go = parent == null ? new GameObject(name) : child(parent, name);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    public static GameObject child(GameObject parent, string name) {
        GameObject go = new GameObject(name);
        // The layer is copied only once, so changing the parent's layer later does not reach this
        // child.
        go.layer = parent.layer;
        go.transform.parent = parent.transform;
        // Set after parenting, so the child sits exactly on the parent's origin.
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    static tk2dTextMesh text(GameObject parent) {
        GameObject label = child(parent, "Text");
        label.AddComponent<Renderer>();
        return label.AddComponent<tk2dTextMesh>();
    }

    static Mesh quad() {
        Mesh mesh = new Mesh();
        // A unit square centred on the origin: bottom-left, top-left, top-right, bottom-right.
        // Triangles 0-1-2 and 2-3-0 cover it, wound clockwise as seen from the cameras at z -10.
        mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f), new Vector3(-0.5f, 0.5f), new Vector3(0.5f, 0.5f), new Vector3(0.5f, -0.5f) };
        mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
        // Only vertices and triangles are set; ColorMesh later fills in a colour for each of the
        // four vertices.
        return mesh;
    }
}
