/*
 * Builds in code the objects that the game's scene would hold. Load makes the UI root and a Test
 * object, fills an inactive GameManager's UI root and three prefab fields, and only then activates
 * it. Prefab makes an inactive root, Make adds a child at a local position, Art gives an object a
 * sprite named after it, and Clip makes silent audio of a given length. Battle, GameUI and HomeUI
 * combine these into prefab trees, and Battle reads each song's chart to size its music.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of loading the game's scene: builds what the scene and its prefabs would
/// hold, with blank placeholder art (named sprites) and silent sound clips. A prefab is a root
/// object kept inactive; the scene's own objects wake when they are made active.
/// </summary>
public static class Scene
{
    /// <summary>
    /// BeatsFiles and Bpms are parallel arrays: song i reads its chart from resource BeatsFiles[i]
    /// and plays at Bpms[i] beats a minute. MusicClips below is built in the same order.
    /// </summary>
    public static readonly string[] BeatsFiles = { "beats1", "beats2", "beats3" };
    public static readonly int[] Bpms = { 120, 100, 150 };
    private const int Frequency = 44100;

    public static GameObject Load()
    {
        GameObject uiRoot = new GameObject("UIRoot");
        new GameObject("Test").AddComponent<Test>();

        GameObject manager = new GameObject("GameManager");
        manager.SetActive(false);
        GameManager gameManager = manager.AddComponent<GameManager>();
        gameManager.mUIRoot = uiRoot.transform;
        gameManager.battlePrefab = Battle();
        gameManager.gameUIPrefab = GameUI();
        gameManager.homeUIPrefab = HomeUI();
        manager.AddComponent<GooglePlay>();
        manager.AddComponent<ShowFPS>();
        // Activating last means GameManager, GooglePlay and ShowFPS first wake with mUIRoot and
        // all three prefabs already set.
        manager.SetActive(true);
        return manager;
    }

    /// <summary>
    /// The root is deactivated at once, so nothing built under it wakes. Engine.Copy turns a
    /// clone's root on but keeps each child's own active flag.
    /// </summary>
    private static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Passing worldPositionStays false makes the position set below local to the parent. With
        // the default arguments the child sits at the parent's origin.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static T Make<T>(string name, GameObject parent, bool animated = false) where T : Component, new()
    {
        GameObject go = Make(name, parent);
        if (animated)
        {
            // The Animator goes on before T. The method returns the new component, and callers
            // reach the object through its gameObject.
            go.AddComponent<Animator>();
        }
        return go.AddComponent<T>();
    }

    private static SpriteRenderer Art(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // The sprite takes the object's name, which is what show prints after sprite=.
        renderer.sprite = new Sprite(go.name);
        return renderer;
    }

    private static Sprite[] Sprites(string name)
    {
        // Makes three sprites, one per song: Sprites("LastBg") gives LastBg1, LastBg2 and LastBg3.
        return Enumerable.Range(1, 3).Select(i => new Sprite(name + i)).ToArray();
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // Clips are stereo, and their length in samples is truncated: the 0.1 s beat effect gets
        // 4410 samples and a one-second clip gets 44100.
        return AudioClip.Create(name, (int)(seconds * Frequency), 2, Frequency, false);
    }

    private static AudioClip[] Clips(string name)
    {
        return Enumerable.Range(1, 3).Select(i => Clip(name + i, 1f)).ToArray();
    }

    /// <summary>A layer with its next tile (subBg) one tile width further along the owl's way.</summary>
    private static GameObject Tiled(string name, GameObject parent, float y, out GameObject subBg)
    {
        GameObject go = Make(name, parent, 0, y);
        Art(go);
        // The next tile is a child at local x -20.48, so it moves with its layer. Both tiles get
        // sprites named after their own objects.
        subBg = Make(name + "Next", go, -20.48f);
        Art(subBg);
        return go;
    }

    private static GameObject HomeUI()
    {
        GameObject home = Prefab("HomeUI");
        HomePanel panel = Make<HomePanel>("HomePanel", home);
        panel.textBestScore = Make<Text>("BestScore", panel.gameObject);
        panel.ranking = Make("Ranking", panel.gameObject);
        return home;
    }

    private static GameObject GameUI()
    {
        GameObject ui = Prefab("GameUI");
        GamePanel gamePanel = Make<GamePanel>("GamePanel", ui);
        GameObject panel = gamePanel.gameObject;

        TopPanel top = Make<TopPanel>("TopPanel", panel);
        GameObject topGo = top.gameObject;
        top.textScore = Make<Text>("Score", topGo);
        top.textLife = Make<Text>("Life", topGo);
        top.textTouchResult = Make<Text>("TouchResult", topGo);
        // Life1 to Life3 are each an Image with its own Animator.
        top.imgLife = Enumerable.Range(1, 3).Select(i => Make<Image>("Life" + i, topGo, true)).ToArray();
        top.imgCombo = Make<Image>("Combo", topGo, true);
        top.textCombo = Make<Text>("ComboText", top.imgCombo.gameObject);
        top.imgBonus = Make<Image>("Bonus", topGo, true);
        top.textBonus = Make<Text>("BonusText", top.imgBonus.gameObject);
        top.textPlusScore = Make<Text>("PlusScore", topGo, true);

        GameObject pause = Make("PausePanel", panel);
        pause.AddComponent<PausePanel>();
        // The panel is switched off after its script is added, so it starts hidden in each copied
        // GameUI.
        pause.SetActive(false);
        top.pausePanel = pause;

        GameoverPanel gameover = Make<GameoverPanel>("GameoverPanel", panel);
        GameObject gameoverGo = gameover.gameObject;
        gameover.textScore = Make<Text>("Score", gameoverGo);
        gameover.textBestScore = Make<Text>("BestScore", gameoverGo);
        gameover.textTap = Make<Text>("Tap", gameoverGo);
        gameover.RedImg = Make<Image>("RedImg", gameoverGo, true);
        gameover.StartGame = Make<Button>("StartGame", gameoverGo, true);
        // The game-over panel is handled the same way: it is built complete, then hidden.
        gameoverGo.SetActive(false);

        // GamePanel gets the panel objects themselves, not their components.
        gamePanel.topPanel = topGo;
        gamePanel.gameoverPanel = gameoverGo;
        Make<TouchState>("TouchState", panel, true);
        Make<FingerAction>("FingerAction", panel, true);
        Make<Blood>("Blood", panel, true);
        return ui;
    }

    private static GameObject Battle()
    {
        GameObject battle = Prefab("Battle");
        // The camera stands at z -10, behind the z 0 plane that every other object here is placed
        // on.
        GameObject camera = Make("Main Camera", battle, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();

        GameObject owl = Make("Owl", battle);
        owl.AddComponent<Animator>();
        // The owl keeps the default 1 by 1 box.
        owl.AddComponent<Collider2D>();
        owl.AddComponent<Owl>();

        GameObject piersGo = Make("Piers", battle, 0, -1f);
        Piers piers = piersGo.AddComponent<Piers>();
        piers.treePrefab = Pier("Tree", false);
        piers.elephantPrefab = Pier("Elephant", true);
        piers.giraffePrefab = Pier("Giraffe", true);
        piers.stumpPrefab = Pier("Stump", false);
        piers.alpacaPrefab = Pier("Alpaca", false);
        piers.rockPrefab = Pier("Rock", false);
        piers.branchePrefab = Pier("Branche", false);
        piers.wolfPrefab = Pier("Wolf", true);
        piers.blackcloudPrefab = Pier("Blackcloud", false);
        piers.cloudPrefab = Pier("Cloud", false);
        piers.rainbowPrefab = Pier("Rainbow", true);
        piers.starPrefab = Pier("Star", false);
        GameObject health = Prefab("Health");
        health.AddComponent<Animator>();
        Art(health);
        // A 1.5 box overlaps the owl's 1 by 1 box when their centres are less than (1.5 + 1) / 2 =
        // 1.25 apart on both x and y.
        health.AddComponent<Collider2D>().size = new Vector2(1.5f, 1.5f);
        health.AddComponent<Health>();
        piers.healthPrefab = health;

        GameObject audio = Make("Audio", battle);
        // Six sources are made on one object and handed out below in creation order, 0 through 5.
        AudioSource[] sources = Enumerable.Range(0, 6).Select(i => audio.AddComponent<AudioSource>()).ToArray();
        BeatHelper beats = audio.AddComponent<BeatHelper>();
        beats.MusicAudio = sources[0];
        beats.WinAudio = sources[1];
        beats.LoseAudio = sources[2];
        beats.TeachAudio = sources[3];
        beats.PrepearAudio = sources[4];
        beats.BeatAudio = sources[5];
        beats.BeatsFilePathList = new List<string>(BeatsFiles);
        // The prefab holds the static Bpms array itself. Engine.Copy gives each clone a new array
        // with the same values.
        beats.bpms = Bpms;
        // Each song's clip runs four beats past its chart.
        beats.MusicClips = BeatsFiles.Select((file, i) => Clip("Music" + (i + 1), (ChartLength(file) + 4) * 60f / Bpms[i])).ToArray();
        beats.WinClips = Clips("Win");
        beats.TeachClips = Clips("Teach");
        beats.LoseClips = Clips("Lose");
        beats.PrepearClips = Clips("Prepear");
        beats.BeatEffect = Clip("Beat", 0.1f);
        // The music source starts loaded with the first song's clip.
        beats.MusicAudio.clip = beats.MusicClips[0];
        // The values for perfectLine and goodLine match those given to RunScoreHelper below.
        // lastLine, at 0.3, is the widest of the three.
        beats.lastLine = 0.3f;
        beats.goodLine = 0.25f;
        beats.perfectLine = 0.1f;

        GameObject controllerGo = Make("GameController", battle);
        GameController controller = controllerGo.AddComponent<GameController>();
        controller.owl = owl;
        controller.piers = piersGo;
        RunScoreHelper score = controllerGo.AddComponent<RunScoreHelper>();
        score.perfectLine = 0.1f;
        score.goodLine = 0.25f;
        score.x2ScoreSeriesLine = 5;
        score.x4ScoreSeriesLine = 10;
        score.x8ScoreSeriesLine = 20;

        Scenery(battle, camera, owl);
        return battle;
    }

    private static int ChartLength(string file)
    {
        // Reads the chart through Resources and counts its beat_list entries. Each name in
        // BeatsFiles must load as a TextAsset for Load to finish.
        return JsonMapper.ToObject<Beats>((Resources.Load(file) as TextAsset).text).beat_list.Count;
    }

    private static GameObject Pier(string name, bool high)
    {
        GameObject pier = Prefab(name);
        pier.AddComponent<Animator>();
        Art(pier);
        PierPrefab prefab = pier.AddComponent<PierPrefab>();
        prefab.isHighPier = high;
        // High piers sit at PierY 1.4 and low ones at 0. Elephant, Giraffe, Wolf and Rainbow are
        // the high ones.
        prefab.PierY = high ? 1.4f : 0f;
        return pier;
    }

    /// <summary>The three songs' scenery; arrays indexed by song hold three entries.</summary>
    private static void Scenery(GameObject battle, GameObject camera, GameObject owl)
    {
        GameObject sceneCtrl = Make("SceneCtrl", battle);
        // Forest, Hills and Sky are scenes 0, 1 and 2. Only Sky, the third, holds BgUp3 and its
        // planet.
        GameObject[] scenes = { Make("Forest", sceneCtrl), Make("Hills", sceneCtrl), Make("Sky", sceneCtrl) };
        sceneCtrl.AddComponent<SceneCtrl>().scenes = scenes;
        foreach (GameObject scene in scenes)
        {
            Art(scene);
        }
        BgUp3 bgUp3 = Make<BgUp3>("BgUp3", scenes[2]);
        GameObject planet = Make("Planet", bgUp3.gameObject, 0, 30f);
        planet.AddComponent<Animator>();
        planet.AddComponent<Planet>();
        // The planet, 30 units above BgUp3, starts inactive and is kept in bgUp3.planet.
        planet.SetActive(false);
        bgUp3.planet = planet;

        GameObject bgLayer = Make("BgLayer", battle);
        bgLayer.AddComponent<BgLayer>().transitionBg = new[] { Make("Layer2", bgLayer), Make("Layer3", bgLayer) };
        GameObject transition = Make("Transition", battle);
        transition.AddComponent<Transition>().transitionBg = new[] { Make("Transition2", transition), Make("Transition3", transition) };

        GameObject bgScroll = Make("BgScroll", battle);
        bgScroll.AddComponent<BgScroll>();
        GameObject scrollGo = Tiled("ScrollBg", bgScroll, 2f, out GameObject scrollNext);
        ScrollBg scrollBg = scrollGo.AddComponent<ScrollBg>();
        scrollBg.speedX = 0.5f;
        scrollBg.subBg = scrollNext;

        GameObject bgGo = Tiled("Background", battle, 0f, out GameObject bgNext);
        Background background = bgGo.AddComponent<Background>();
        background.subBg = bgNext;
        // bgSprits holds the two tiles' renderers, unlike the per-song arrays set beside it.
        background.bgSprits = new[] { bgGo.GetComponent<SpriteRenderer>(), bgNext.GetComponent<SpriteRenderer>() };
        background.bgLayerOrder = new[] { -10, -11, -12 };
        background.scBgSprite = Sprites("Background");
        background.offsetX = 2f;
        background.offsetY = new[] { 0f, 0f, 0f };

        GameObject bg2Go = Tiled("Background2", battle, -2f, out GameObject bg2Next);
        Background2 background2 = bg2Go.AddComponent<Background2>();
        background2.subBg = bg2Next;
        background2.bgSprits = new[] { bg2Go.GetComponent<SpriteRenderer>(), bg2Next.GetComponent<SpriteRenderer>() };
        background2.bgLayerOrder = new[] { -5, -6, -7 };
        background2.scBgSprite = Sprites("Background2_");
        background2.offsetX = 2f;
        background2.offsetY = new[] { -2f, -2f, -2f };
        background2.speedX = 2f;
        // There is only a single upper renderer, placed 4 units above the Background2 layer, with
        // three sprites to choose from.
        background2.bgUpSprits = new[] { Art(Make("Background2Up", bg2Go, 0, 4f)) };
        background2.scBgUpSprite = Sprites("Background2Up");

        GameObject upGo = Tiled("BackgroundUp", battle, 8f, out GameObject upNext);
        BackgroundUp backgroundUp = upGo.AddComponent<BackgroundUp>();
        backgroundUp.subBg = upNext;
        backgroundUp.bgSprits = new[] { upGo.GetComponent<SpriteRenderer>(), upNext.GetComponent<SpriteRenderer>() };
        backgroundUp.scBgSprite = Sprites("BackgroundUp");
        backgroundUp.offsetX = 2f;
        backgroundUp.speedX = -3f;

        GameObject transitionGo = Tiled("TransitionBg", battle, -4f, out GameObject transitionNext);
        TransitionBg transitionBg = transitionGo.AddComponent<TransitionBg>();
        transitionBg.subBg = transitionNext;

        GameObject flowGo = Make("BgFlow", battle);
        // BgFlow follows the camera's x. Its bg2 sits 10.24 above bg1, and subBgLeft sits one tile
        // width, 20.48, to the left.
        flowGo.AddComponent<FollowTargetX>().targetTransform = camera.transform;
        GameObject flowLayer = Make("FlowLayer", flowGo);
        BgFlow flow = flowGo.AddComponent<BgFlow>();
        flow.bgLayer = flowLayer;
        flow.bg1 = Make("FlowBg1", flowLayer);
        flow.bg2 = Make("FlowBg2", flowLayer, 0, 10.24f);
        flow.subBgLeft = Make("FlowLeft", flowLayer, -20.48f).transform;
        flow.targetToFollow = owl.transform;
        flow.speedScale = 0.5f;

        SkyBg sky = Make<SkyBg>("SkyBg", battle);
        sky.targetToFollow = owl.transform;
        // Three ornaments are made, all at local y 6 under the sky object.
        sky.ornament = Enumerable.Range(1, 3).Select(i => Make("Ornament" + i, sky.gameObject, 0, 6f)).ToArray();

        LastBg last = Make<LastBg>("LastBg", battle);
        last.targetToFollow = owl.transform;
        last.bgs = Sprites("LastBg");
        // The renderer comes from Art on LastBg's own object, so it starts with a sprite named
        // LastBg, not one of the three in bgs.
        last.curSpriteRenderer = Art(last.gameObject);

        // Art runs after each component is added, so Fly and StarFly each gain a SpriteRenderer
        // with a sprite named after the object.
        Art(Make<Fly>("Fly", battle).gameObject);
        Art(Make<StarFly>("StarFly", battle).gameObject);
    }
}
