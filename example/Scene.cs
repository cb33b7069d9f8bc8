/*
 * Builds the whole scene in code: placeholder prefabs registered with Resources, the UI canvas and
 * its screens, the managers with their inspector references, the board colliders, and the ad and
 * service objects. Obj creates every root inactive and records it in roots, while each child takes
 * its own active flag. Only at the end of Build are the recorded roots activated together, so
 * every component exists and every field is set before any of them wakes. Screens collects the
 * objects that Host watches, and the public fields give Host the board, the physics targets and
 * the HUD labels.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as Unity would load it: the game's objects with their components and the values the
/// inspector holds, and the blank placeholder prefabs under the paths the scripts load. Every
/// object is built inactive and filled in, then activated, so that every Awake runs before any
/// Start.
/// </summary>
public class Scene
{
    /// <summary>
    /// Board is passed with taps. Front receives Host's trigger messages and Sides its collision
    /// messages.
    /// </summary>
    public GameObject Board, Front, Sides, HUD;
    /// <summary>
    /// The HUD labels that Host's state command prints.
    /// </summary>
    public Text Coins, Gems, Level, LevelBar, NextCoin;
    // What the host reports when it opens, closes or is animated.
    public List<GameObject> Screens = new List<GameObject>();

    /// <summary>
    /// The roots to activate at the end of Build. A root made with active false is left out, so it
    /// stays inactive.
    /// </summary>
    List<GameObject> roots = new List<GameObject>();

    GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            // A root stays inactive while its components and children are added. It is switched on
            // only in the final loop of Build.
            go.SetActive(false);
            if (active)
            {
                roots.Add(go);
            }
        }
        else
        {
            // A child is parented before its flag is set, so the flag controls only its own
            // activity. The child shows in the hierarchy once its root activates.
            go.transform.parent = parent.transform;
            go.SetActive(active);
        }
        return go;
    }

    /// <summary>
    /// Hidden by default, and listed so that Host reports when it opens or closes.
    /// </summary>
    GameObject Screen(string name, GameObject parent, bool active = false)
    {
        var go = Obj(name, parent, active);
        Screens.Add(go);
        return go;
    }

    Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    GameObject Pictured(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Active by default, unlike Screen. The Animator lets Host report the triggers the screen is
    /// given.
    /// </summary>
    GameObject Animated(string name, GameObject parent, bool active = true)
    {
        var go = Screen(name, parent, active);
        go.AddComponent<Animator>();
        return go;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The position is set before the component is added, so the component sees its final place
    /// from the start.
    /// </summary>
    static T Place<T>(GameObject go, float x, float y, float z) where T : Component, new()
    {
        go.transform.position = new Vector3(x, y, z);
        return go.AddComponent<T>();
    }

    public static Scene Load()
    {
        var scene = new Scene();
        scene.Build();
        return scene;
    }

    void Build()
    {
        // The ids follow a fixed layout: 1 is Coin, 2 is GiantCoin, 3 to 8 are SpecialCoin3 to
        // SpecialCoin8 (actionId 1), and 9 to 26 are Prize9 to Prize26 (actionId 2, 18 prizes).
        // BuildPrefabs relies on this order through items[0] and items[1].
        var items = new List<Item> { new Item { id = 1, actionId = 1, name = "Coin" }, new Item { id = 2, actionId = 1, name = "GiantCoin" } };
        for (int id = 3; id <= 8; id++)
        {
            items.Add(new Item { id = id, actionId = 1, name = "SpecialCoin" + id });
        }
        for (int id = 9; id <= 26; id++)
        {
            items.Add(new Item { id = id, actionId = 2, name = "Prize" + id });
        }
        // The prefabs are registered before any scene object exists, so they are ready whenever a
        // script loads them.
        BuildPrefabs(items);

        // The UI.
        var canvas = Obj("Canvas");
        HUD = Animated("HUD", canvas);
        Coins = Label("Coins", HUD);
        var coinsTillNow = Label("CoinsTillNow", HUD);
        Gems = Label("Gems", HUD);
        Level = Label("Level", HUD);
        LevelBar = Label("LevelBar", HUD);
        NextCoin = Label("NextCoin", HUD);
        var slider = Obj("LevelSlider", HUD).AddComponent<Slider>();
        var tapHere = Obj("TapHere", HUD);
        // ThrowCoin1 to ThrowCoin6 sit under the HUD and are handed to the LevelUpManager as its
        // Coins.
        var throwCoins = Enumerable.Range(1, 6).Select(i => Obj("ThrowCoin" + i, HUD)).ToArray();

        var hudPowerUp = Animated("HUDPowerUp", canvas);
        // Power-up icons are hidden screens under HUDPowerUp, so Host reports them as they show.
        GameObject PowerUpIcon(string name) => Screen(name, hudPowerUp);

        // Among the screens made with Screen under the canvas, only TitleScreen starts shown.
        // Screens made with Animated start active too.
        var title = Screen("TitleScreen", canvas, true);
        var popup = Screen("FirstTimePopup", canvas);
        var coinAndGem = Screen("CoinAndGem", canvas);
        var coinsTab = Pictured("CoinsTab", coinAndGem);
        Screen("CoinsPanel", coinsTab);
        var gemsTab = Pictured("GemsTab", coinAndGem);
        Screen("GemsPanel", gemsTab);
        var menuAndPrizes = Screen("MenuAndPrizes", canvas);
        var menuTab = Pictured("MenuTab", menuAndPrizes);
        var menuPanel = Screen("MenuPanel", menuTab);
        var sound = Pictured("Sound", menuPanel);
        var vibration = Pictured("Vibration", menuPanel);
        var prizesTab = Pictured("PrizesTab", menuAndPrizes);
        var prizesPanel = Screen("PrizesPanel", prizesTab);
        var boost = Screen("Boost", canvas);
        var levelUp = Screen("LevelUp", canvas);
        var prizeDialog = Screen("NextPrize", canvas);
        // Prize and Character start inactive. Character carries an Animator but is not a screen,
        // so its triggers are never reported.
        var prize = Obj("Prize", prizeDialog, false);
        var character = Obj("Character", prize, false);
        character.AddComponent<Animator>();
        character.AddComponent<PrizeUICharacterAnimManager>();
        var freeCoins = Screen("FreeCoins", canvas);
        var freeGems = Screen("FreeGems", canvas);
        var outOfCoins = Screen("OutOfCoins", canvas);

        var ui = canvas.AddComponent<UiController>();
        canvas.AddComponent<AudioSource>();
        ui.HUD = HUD;
        ui.CoinAndGem = coinAndGem;
        ui.CoinAndGem_Coins = coinsTab;
        ui.CoinAndGem_CoinsPressedImg = Art("CoinsPressed");
        ui.CoinAndGem_CoinsUnPressedImg = Art("Coins");
        ui.CoinAndGem_Gem = gemsTab;
        ui.CoinAndGem_GemPressedImg = Art("GemsPressed");
        ui.CoinAndGem_GemUnPressedImg = Art("Gems");
        ui.FistTimePopup = popup;
        // The popup's labels. The LevelUp screen gets labels with the same names further down, but
        // they are separate objects.
        ui.CoinsGained = Label("CoinsGained", popup);
        ui.WhileOfflineRegen = Label("WhileOfflineRegen", popup);
        ui.WhileOnlineRegen = Label("WhileOnlineRegen", popup);
        ui.RegenLimitCoin = Label("RegenLimitCoin", popup);
        ui.MenuAndPrizes = menuAndPrizes;
        ui.MenuAndPrizes_Menu = menuTab;
        ui.MenuAndPrizes_MenuPressedImg = Art("MenuPressed");
        ui.MenuAndPrizes_MenuUnPressedImg = Art("Menu");
        ui.MenuAndPrizes_Prizes = prizesTab;
        ui.MenuAndPrizes_PrizesPressedImg = Art("PrizesPressed");
        ui.MenuAndPrizes_PrizesUnPressedImg = Art("Prizes");
        ui.Boost = boost;
        ui.HUDPoweUp = hudPowerUp;
        ui.PwrUpBallBoost = PowerUpIcon("PowerUpBall");
        ui.PwrUpShake = PowerUpIcon("PowerUpShake");
        ui.PwrUpViberation = PowerUpIcon("PowerUpVibration");
        ui.PwrUpGiantDozer = PowerUpIcon("PowerUpGiantDozer");
        ui.PwrUpFireBall = PowerUpIcon("PowerUpFireBall");
        ui.PwrUpStoneWall = PowerUpIcon("PowerUpStoneWall");
        ui.NotEnoughGemText = Screen("NotEnoughGems", boost);
        ui.LevelUpUI = levelUp;
        ui.NextPrizeUI = prizeDialog;
        ui.TitleScreen = title;
        ui.QuitScreen = Screen("QuitScreen", canvas);
        ui.FreeCoinsScreen = freeCoins;
        ui.FreeGemsScreen = freeGems;
        ui.FreeCoinsText = Screen("NoVideoForCoins", freeCoins);
        ui.FreeGemsText = Screen("NoVideoForGems", freeGems);
        ui.CoinsFinishedText = Screen("NoVideoOutOfCoins", outOfCoins);
        ui.Sound = sound;
        ui.Viberation = vibration;
        ui.SoundDefaultImg = Art("Sound");
        ui.SoundMuteImg = Art("SoundMute");
        ui.VibDefaultImg = Art("Vibration");
        ui.VibMuteImg = Art("VibrationMute");
        ui.CoinFinishedUI = outOfCoins;
        ui.StarsOnly = Screen("StarsOnly", canvas);

        // The managers.
        var achievements = Obj("AchievementManager");
        var achievementManager = achievements.AddComponent<AchievementManager>();
        // Every public string field of AchievementManager is set to "achievement_" plus the
        // field's name; a field named First would read "achievement_First".
        foreach (var field in typeof(AchievementManager).GetFields().Where(f => f.FieldType == typeof(string)))
        {
            field.SetValue(achievementManager, "achievement_" + field.Name);
        }

        var levelManager = Obj("LevelManager").AddComponent<LevelManager>();
        // For level n: upgradeCriteria is 20n, storageCriteria is 60+20(n-1), online regen is
        // 30+2(n-1), and offline regen is 60+5(n-1). Level 1 gives 20, 60, 30 and 60; level 15
        // gives 300, 340, 58 and 130.
        levelManager.allLevelList = Enumerable.Range(1, 15).Select(n => new GameProgression
        {
            levelNo = n, upgradeCriteria = 20 * n, storageCriteria = 60 + 20 * (n - 1),
            coinRegenOnline = 30 + 2 * (n - 1), coinRegenOffline = 60 + 5 * (n - 1)
        }).ToList();

        // This object shares the name "LevelBar" with the HUD label. Host reaches the label
        // through the LevelBar field, not by name.
        var levelUpManager = Obj("LevelBar").AddComponent<LevelUpManager>();
        levelUpManager.levelSlider = slider;
        levelUpManager.levelUpText = Level;
        levelUpManager.SliderCount = LevelBar;
        levelUpManager.LevelUPUI = levelUp;
        levelUpManager.HUD = HUD;
        levelUpManager.WhileOfflineRegen = Label("WhileOfflineRegen", levelUp);
        levelUpManager.WhileOnlineRegen = Label("WhileOnlineRegen", levelUp);
        levelUpManager.RegenLimitCoin = Label("RegenLimitCoin", levelUp);
        levelUpManager.BonusCoins = Label("BonusCoins", levelUp);
        levelUpManager.Coins = throwCoins;
        levelUpManager.achievementManagerr = achievements;
        levelUpManager.starsOnly = ui.StarsOnly;

        var coinManager = Obj("CoinManager").AddComponent<CoinManager>();
        coinManager.TotalCoins = Coins;
        coinManager.TotalCoinsTillNow = coinsTillNow;

        var gemManager = Obj("GemManager").AddComponent<GemManager>();
        gemManager.GemHUD = Gems;
        // A second label named "Gems", under Boost, separate from the HUD's.
        gemManager.GemBoost = Label("Gems", boost);

        var gameStateManager = Obj("GameStateManager").AddComponent<GameStateManager>();
        ui._gs = gameStateManager;

        // Front is the GameManager's own object, with a trigger collider at (0, 5, -13), so the
        // front command reaches GameManager's trigger handler.
        Front = Obj("GameManager");
        Place<Collider>(Front, 0, 5, -13).isTrigger = true;
        var gameManager = Front.AddComponent<GameManager>();
        gameManager.allItemsList = items;
        gameManager._gsManager = gameStateManager;

        var helpers = Obj("Helpers").AddComponent<Helpers>();
        helpers.achievementManagerr = achievements;
        helpers.DoubleCoin = Animated("DoubleCoin", canvas);
        helpers.TrippleCoin = Animated("TrippleCoin", canvas);
        helpers.GiantCoin = Animated("GiantCoin", canvas);
        helpers.SpecialCoin = Animated("SpecialCoin", canvas);
        helpers.PrizeCollected = Animated("PrizeCollected", canvas);

        var ads = Obj("AdsManager");
        ads.AddComponent<AdsManager>().UIButtonsCall = canvas;
        ui.AdsManagerr = ads;

        var camera = Obj("Main Camera");
        // The tag is set before the Camera component is added.
        camera.tag = "MainCamera";
        Place<Camera>(camera, 0, 14, -14);

        Board = Obj("Board");
        // The board's collider sits at (0, 7.5, -7), the same place as PowerUps.
        Place<Collider>(Board, 0, 7.5f, -7);
        var coinSpawner = Board.AddComponent<CoinSpawner>();
        coinSpawner.CoinManager = coinManager;
        coinSpawner.SpawnTime = NextCoin;
        coinSpawner.TapHere = tapHere;
        coinSpawner.MenuPrizeDialogue = prizeDialog;
        coinSpawner.Prize = prize;
        coinSpawner.AdsManagerr = ads;
        coinSpawner.CoinsFinishedUI = outOfCoins;
        coinSpawner.HUD = HUD;

        Sides = Obj("BoardSides");
        Place<Collider>(Sides, 0, 6, -7);
        Sides.AddComponent<AudioSource>();
        // The Destroyer gets the coin clip first and the prize clip second. The side and hit
        // commands deliver their collisions to this object.
        Sides.AddComponent<Destroyer>().Sounds = new[] { Clip("CoinFall"), Clip("PrizeFall") };

        var powerUps = Place<PowerUps>(Obj("PowerUps"), 0, 7.5f, -7);
        powerUps.Dozer = Obj("Dozer", powerUps.gameObject);
        powerUps.Dozer.AddComponent<Animation>();
        powerUps.Wall = Obj("Wall", powerUps.gameObject);
        powerUps.Wall.AddComponent<Animator>();

        var prizesList = Obj("PrizesList").AddComponent<PrizesList>();
        // Range(9, 18) yields ids 9 to 26, matching the prize items, and only Prize9 starts
        // active.
        prizesList.PrizeList = Enumerable.Range(9, 18).Select(id => Obj("Prize" + id, prizesPanel, id == 9)).ToArray();
        foreach (var entry in prizesList.PrizeList)
        {
            // Strips the "Prize" prefix, so Prize12 is tagged "12". These tags start at 9, so they
            // never clash with the coin tags 2 to 8.
            entry.tag = entry.name.Substring("Prize".Length);
        }
        prizesList.PrizeCount = Label("PrizeCount", prizesPanel);

        ui.googleAnalytics = Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        Obj("AdMob").AddComponent<AdMobScript>();
        Obj("UnityAds").AddComponent<UnityAdsExample>();
        Obj("GoogleLeaderboard").AddComponent<GoogleLeaderboardd>().leaderboardID = "leaderboard_coins";
        Obj("IAPManager").AddComponent<IAPManager>();
        Obj("PriceSpawner").AddComponent<PriceSpawner>();

        // Activation comes last, after every reference has been assigned.
        foreach (var root in roots)
        {
            root.SetActive(true);
        }
    }

    // Blank placeholders, shaped as the scripts use them.
    static void BuildPrefabs(List<Item> items)
    {
        // The name is the part of the path after the first '/', so "SpecialCoin/SpecialCoin3"
        // becomes SpecialCoin3. The object is registered under the full path.
        GameObject Body(string path, string tag = "Untagged")
        {
            var go = new GameObject(path.Substring(path.IndexOf('/') + 1));
            Resources.Register(path, go);
            go.tag = tag;
            go.AddComponent<Rigidbody>();
            go.AddComponent<Collider>();
            return go;
        }
        GameObject Coin(string path, string childTag)
        {
            // Each coin is a body with a child named Collider that has its own collider and tag.
            // Host's Physics prefers such a tagged child over its parent.
            var coin = Body(path);
            coin.AddComponent<Sounds>().CoinSound = new[] { Clip("CoinHit1"), Clip("CoinHit2") };
            coin.AddComponent<AudioSource>();
            var child = new GameObject("Collider");
            child.transform.parent = coin.transform;
            child.tag = childTag;
            child.AddComponent<Collider>();
            return coin;
        }

        Coin("Coin/" + items[0].name, "Untagged");
        // The giant coin's child is tagged "2". A special coin's child is tagged with its id, and
        // the plain coin's child stays Untagged.
        var giant = Coin("GiantCoin/" + items[1].name, "2");
        giant.AddComponent<BigCoinShake>().CoinSound = Clip("GiantCoinHit");
        foreach (var item in items.Where(i => i.id >= 3 && i.id <= 8))
        {
            Coin("SpecialCoin/" + item.name, item.id.ToString());
        }
        foreach (var item in items.Where(i => i.actionId == 2))
        {
            var prize = Body("SpecialItems/" + item.name);
            prize.AddComponent<Animator>();
            prize.AddComponent<CharacterAnimManager>();
            prize.AddComponent<AnimTriggers>();
            // The marker has no collider, so Host's Physics never picks it.
            var marker = new GameObject("Marker");
            marker.transform.parent = prize.transform;
            marker.tag = "Prize";
        }
        // Both balls are tagged Ball, and only Sphere also carries ShakeAndViberationPwrUp.
        Body("Particles/SphereEye", "Ball").AddComponent<BallMovement>();
        var fireBall = Body("Particles/Sphere", "Ball");
        fireBall.AddComponent<BallMovement>();
        fireBall.AddComponent<ShakeAndViberationPwrUp>();

        Resources.Register("UnityAdsSettings", ScriptableObject.CreateInstance<UnityAdsSettings>());
    }
}
