/*
 * Builds the game's scene in code and starts it the way a fresh app launch would. Launch clears
 * the engine host and rebuilds every object. It then loads the scene so Awake and OnEnable run,
 * and runs one frame so Start and the first Update run. Build creates the objects and wires the
 * scripts' public fields before loading, so every script already sees its references in Awake.
 * Creation order is also the order in which the host wakes and starts scripts. The stored fields
 * give Commands and Screen direct handles to the parts they drive and read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: builds the scene in code (objects, tags, components and the
/// fields the inspector would hold, in the start order the scripts need), loads it and runs it.
/// Sprites and materials are blank placeholders.
/// </summary>
public partial class Scene
{
    /// <summary>
    /// Index i names ball i. Build makes one inactive ball object and one shop label per entry, in
    /// this order.
    /// </summary>
    public static readonly string[] BallNames = { "WhiteBall", "BowlingBall", "BlueBall", "SmileyBall", "8 ball", "earth", "eyeBall",
        "golfBall", "marbleBall", "marsBall", "Star", "pyramid", "bullet", "Poker chip", "RainBall" };

    public GameObject canvas, homeParticle, hitParticle, leaderboard, facebookScreen, soundSlash, adsSlash;
    public GameController gameController;
    public ShopUI shop;
    public TestScript roads;
    public CameraMovement cameraMovement;
    public ChangeColor theme;
    public MusicManagerScript music;
    public AudioSource coinAudio;
    public VirtualJoystick joystick;
    public Text fbScore;

    /// <summary>A launch: a new process's empty scene and static fields, then Awake, Start and the first frame.</summary>
    public static Scene Launch()
    {
        EngineHost.Reset();
        // A static field outlives EngineHost.Reset, so it is set back to 0 here, as a new process
        // would have it.
        GameController.characterNumber = 0;
        var scene = new Scene();
        scene.Build();
        // Build must finish before Load: scripts on active objects wake here, in creation order,
        // with their fields already set.
        EngineHost.Load();
        // The first frame runs Start for every woken script, then FixedUpdate, Update and any due
        // invokes.
        EngineHost.Frame();
        return scene;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // A null parent leaves the object at the root.
        var go = new GameObject(name, components);
        go.transform.SetParent(parent);
        return go;
    }

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        GameObject go = Make(name, parent, typeof(RectTransform));
        // Switching a panel off before Load wakes nothing; its scripts wait until it is activated
        // after loading.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // The Text is fetched from the components the constructor added, then given its string.
        Text t = Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    void Build()
    {
        // The Canvas children that GameManagerData and GS_PlayerRegistration look up by index.
        canvas = Make("Canvas", null, typeof(RectTransform));
        canvas.tag = "Canvas";
        Transform c = canvas.transform;
        GameObject home = Panel("HomeScreen", c);
        Panel("PlayButton", home.transform);
        Panel("ShopButton", home.transform);
        Text highScore = Label("Text", Panel("HighScore", home.transform).transform);
        Label("Text", Panel("Coins", home.transform).transform);
        // The slash overlays start hidden inside their buttons; both are kept in fields for
        // GameController and Screen.
        soundSlash = Panel("SoundSlash", Panel("SoundButton", home.transform).transform, false);
        adsSlash = Panel("AdsSlash", Panel("AdsButton", home.transform).transform, false);
        GameObject shopMenu = Panel("ShopMenu", c, false);
        Panel("PlayButton", shopMenu.transform);
        Panel("Title", shopMenu.transform);
        Panel("Balls", shopMenu.transform);
        Transform labels = Panel("Labels", shopMenu.transform).transform;
        Label("Coins", shopMenu.transform);
        GameObject secondChance = Panel("SecondChance", c, false);
        Panel("Second chance button", secondChance.transform);
        Panel("HomeButton", secondChance.transform);
        Label("Text", Panel("Score", secondChance.transform).transform);
        Label("Coins", secondChance.transform);
        Label("Text", Panel("Best", Panel("HighScore", secondChance.transform).transform).transform);
        GameObject clickHere = Panel("ClickHere", c, false);
        // ClickHereUI sits on an inactive panel, so its Awake runs only when the panel is first
        // shown after Load.
        clickHere.AddComponent<ClickHereUI>();
        GameObject characterSelect = Panel("CharacterSelect", c, false);
        GameObject gameplay = Panel("GameplayScreen", c, false);
        Label("Score", gameplay.transform);
        // The joystick is a Canvas child placed after the panels, so while active it is listed
        // among the screens.
        GameObject stick = Make("Joystick", c, typeof(RectTransform), typeof(Image));
        stick.transform.position = new Vector3(250, 250, 0);
        ((RectTransform)stick.transform).sizeDelta = new Vector2(400, 400);
        Make("Knob", stick.transform, typeof(RectTransform), typeof(Image));
        joystick = stick.AddComponent<VirtualJoystick>();
        leaderboard = Panel("Leaderboard", c, false);
        Panel("Title", leaderboard.transform);
        Panel("Close", leaderboard.transform);
        Transform rows = Panel("Rows", leaderboard.transform).transform;
        // Builds four leaderboard rows, Row 1 to Row 4, each with an avatar and with rank, name
        // and score labels.
        for (int i = 0; i < 4; i++)
        {
            Transform row = Panel("Row " + (i + 1), rows).transform;
            Panel("Avatar", row);
            Label("Rank", row);
            Label("Name", row);
            Label("Score", row);
        }
        facebookScreen = Panel("FacebookScreen", c, false);
        fbScore = Label("PlayerScore", facebookScreen.transform);

        // Created before the roads, shop and controller, so its scripts wake and start ahead of
        // theirs.
        Make("GameManager", null, typeof(GameManagerData));

        // Road pieces 0 to 10: coins at children 1-2, mines at 4-5, off until addRoad turns one of each on.
        var prefabs = new List<GameObject>();
        for (int p = 0; p <= 10; p++)
        {
            GameObject piece = Make("Road " + p, null);
            // Each piece starts inactive, so nothing on it wakes until it or a copy of it is
            // switched on.
            piece.SetActive(false);
            // Child 0 is the road surface, tagged Road, with a collider.
            Make("Surface", piece.transform, typeof(Collider)).tag = "Road";
            for (int k = 1; k <= 5; k++)
            {
                if (k == 3) { Make("Edges", piece.transform); continue; }
                bool coin = k < 3;
                GameObject item = coin
                    ? Make("Coin", piece.transform, typeof(Collider), typeof(OnlyCoinRotator))
                    : Make("Mine", piece.transform, typeof(Rigidbody), typeof(Collider), typeof(CoinRotator));
                item.tag = coin ? "Coin" : "Mine";
                // x alternates by child, with odd k going to -1 and even k to 1, while z is 10k.
                // The coins sit at (-1, 1, 10) and (1, 1, 20), and the mines at (1, 1, 40) and
                // (-1, 1, 50).
                item.transform.localPosition = new Vector3(k % 2 == 0 ? 1 : -1, 1, 10 * k);
                item.SetActive(false);
            }
            prefabs.Add(piece);
        }
        GameObject roadObject = Make("Roads", null);
        roadObject.tag = "dec29";
        roads = roadObject.AddComponent<TestScript>();
        // The road pieces and their settings are set before Load so TestScript already has them in
        // Awake and Start.
        roads.roadParts = prefabs;
        roads.n_allRoads = 7;
        roads.offsets = new float[] { 0, 0, 0, 0, -2, -2, 0, -3, 0, 0, 0, 0 };

        shop = Make("ShopUI", null, typeof(ShopUI)).GetComponent<ShopUI>();
        shop._ts = roads;

        hitParticle = Make("HitParticle", null, typeof(ParticleSystem));
        hitParticle.SetActive(false);
        GameObject balls = Make("Characters", null);
        // Both arrays are sized from BallNames, so index i means the same ball in all three.
        shop.characters = new GameObject[BallNames.Length];
        shop.charactersText = new GameObject[BallNames.Length];
        for (int i = 0; i < BallNames.Length; i++)
        {
            GameObject ball = Make(BallNames[i], balls.transform, typeof(MeshRenderer), typeof(Rigidbody), typeof(Collider));
            ball.tag = "Player";
            // Every ball is created inactive; which one appears, and is returned by Ball, is left
            // to the shop.
            ball.SetActive(false);
            TouchMovement tm = ball.AddComponent<TouchMovement>();
            tm._ts = roads;
            tm.particleSystem = hitParticle;
            tm.secondChance = secondChance;
            tm.rotationSpeed = 5;
            shop.characters[i] = ball;
            shop.charactersText[i] = Label(BallNames[i], labels, BallNames[i]).gameObject;
            // Only the first ball's name label starts visible.
            shop.charactersText[i].SetActive(i == 0);
        }

        homeParticle = Make("HomeParticle", null, typeof(ParticleSystem), typeof(ParticleSystemScript));
        homeParticle.GetComponent<ParticleSystemScript>()._shop = shop;
        // Sparkle is the home particle's child 0, which Screen reads to report the particle as
        // shown or hidden.
        Make("Sparkle", homeParticle.transform).SetActive(false);

        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(CameraMovement));
        cam.tag = "MainCamera";
        cameraMovement = cam.GetComponent<CameraMovement>();
        cameraMovement._shop = shop;
        cameraMovement._ts = roads;

        theme = Make("Background", null, typeof(SpriteRenderer), typeof(ChangeColor)).GetComponent<ChangeColor>();
        theme.BG_home = new Sprite("home background");
        // Nine blank background sprites, named background 0 to background 8, are added for the
        // theme.
        for (int i = 0; i < 9; i++) theme.BG_sprites.Add(new Sprite("background " + i));
        theme.roadMaterial = new Material("road");
        theme.roadLineMaterial = new Material("road line");
        theme.roadEdgeMaterial = new Material("road edge");

        GameObject follower = Make("Follower", null, typeof(PlayerFollowerScript));
        follower.GetComponent<PlayerFollowerScript>()._shopUI = shop;
        follower.transform.localPosition = new Vector3(0, 0.1f, 0);

        Make("AdManager", null, typeof(AdManager)).tag = "adm";

        GameObject fb = Make("Facebook", null, typeof(GooglePlayGamesController), typeof(facebookController));
        fb.tag = "fb";
        // facebookController gets the Play Games controller on its own object and the score label
        // on the Facebook screen.
        fb.GetComponent<facebookController>().gpgc = fb.GetComponent<GooglePlayGamesController>();
        fb.GetComponent<facebookController>().playerScore = fbScore;

        GS_PlayerRegistration friends = Make("Friends", null, typeof(GS_PlayerRegistration)).GetComponent<GS_PlayerRegistration>();
        friends.leaderboardGO = leaderboard;
        friends.facebookScreenGO = facebookScreen;

        music = Make("Music", null, typeof(AudioSource), typeof(MusicManagerScript)).GetComponent<MusicManagerScript>();
        // Music starts switched on.
        music.musicON = true;
        coinAudio = Make("CoinSound", null, typeof(AudioSource), typeof(coinSound)).GetComponent<AudioSource>();
        // The adSlash script goes on the inactive AdsSlash overlay, so it wakes only once that
        // overlay is shown. Its purchase field points at the IAPurchase of a new Store object.
        adsSlash.AddComponent<adSlash>().purchase = Make("Store", null, typeof(IAPurchase)).GetComponent<IAPurchase>();
        Make("GamesparksManager", null, typeof(GamesparksManagerScript));

        // GameController is created last, so it wakes and starts after every other script. Every
        // panel and script it is given below already exists.
        GameObject gc = Make("GameController", null);
        gc.tag = "gmc";
        gameController = gc.AddComponent<GameController>();
        gameController._ts = roads;
        gameController._shopUI = shop;
        gameController.HighScoreText = highScore;
        gameController.characterSelect = characterSelect;
        gameController.homeScreen = home;
        gameController.shopMenu = shopMenu;
        gameController.clickHere = clickHere;
        gameController.secondChance = secondChance;
        gameController.GameplayScreen = gameplay;
        gameController.cameraMovement = cameraMovement;
        gameController.parentOfCharacters = balls;
        gameController.soundSlash = soundSlash;
        gameController.adsSlash = adsSlash;
        gameController.particleSystem = homeParticle;
        // The roads get their controller reference last, still before Load.
        roads._gm = gameController;
    }

    /// <summary>The ball in play: the one the shop picked.</summary>
    public GameObject Ball => shop.targetForCamera.gameObject;
}
