// The scenes the engine would load, built as the scene files hold them: the objects the game's
// scripts look up, with those scripts attached and their inspector values and button wiring set.
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static Text Label(string name, string text = "", Transform parent = null)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static CanvasGroup Panel(string name, bool shown = false, Transform parent = null)
    {
        CanvasGroup c = Make(name, parent).AddComponent<CanvasGroup>();
        c.alpha = shown ? 1 : 0;
        c.interactable = c.blocksRaycasts = shown;
        return c;
    }

    public static Button ButtonTo(string name, params UnityAction[] onClick)
    {
        Button b = Make(name).AddComponent<Button>();
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    public static Slider SliderNamed(string name, float min = 0, float max = 1)
    {
        Slider s = Make(name).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>Sets a script's unset inspector fields of UI and sprite types to scene objects named
    /// as the fields, made on first use, so scripts that name the same field share one object.</summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            GameObject g = GameObject.Find(f.Name);
            if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(GameObject)) f.SetValue(script, g ?? Make(f.Name));
            else if (g != null && typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, g.GetComponent(f.FieldType));
            else if (f.FieldType == typeof(Text)) f.SetValue(script, Label(f.Name));
            else if (f.FieldType == typeof(Image)) f.SetValue(script, Make(f.Name).AddComponent<Image>());
            else if (f.FieldType == typeof(CanvasGroup)) f.SetValue(script, Panel(f.Name));
            else if (f.FieldType == typeof(Slider)) f.SetValue(script, SliderNamed(f.Name));
            else if (f.FieldType == typeof(Button))
            {
                Button b = ButtonTo(f.Name);
                Label(f.Name + "Label", "", b.transform);
                f.SetValue(script, b);
            }
        }
        return script;
    }

    /// <summary>Scene 0: the main menu.</summary>
    public static void MainMenu()
    {
        GameObject global = Make("GlobalControl");
        global.AddComponent<AudioSource>();
        global.AddComponent<GlobalControl>().music = global.GetComponent<AudioSource>();

        GameObject sound = Make("SoundFXManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundFXManager>().fxVolume = SliderNamed("FXSlider");
        GameObject music = Make("MusicControl");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicControl>().musicVolume = SliderNamed("MusicSlider");
        Panel("OptionsBG");

        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.firstRunPanel = Panel("FirstRunPanel");
        manager.gold = Label("GoldText");
        manager.gold2 = Label("GoldText2");
        ButtonTo("TutorialNoButton", manager.TutorialAsked);
        Make("GameStartup").AddComponent<GameStartup>();

        LoadMain splash = Make("LoadMain").AddComponent<LoadMain>();
        splash.splashPanel = Panel("SplashPanel", true);
        splash.fadeCover = Make("FadeCover", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeOverlay = Make("FadeOverlay", splash.splashPanel.transform).AddComponent<Image>();
        splash.blackBg = Make("BlackBg", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeDuration = 1f;
        TipText tip = Make("TipText").AddComponent<TipText>();
        tip.tip = tip.gameObject.AddComponent<Text>();

        Label("GoogleText");
        CanvasGroup message = Panel("MessagePanel");
        Label("MessageText", "", message.transform);
        CanvasGroup invite = Panel("InvitePanel");
        Label("InviteText", "", invite.transform);

        GameObject menu = Make("Menu");
        SoundEffectButton click = menu.AddComponent<SoundEffectButton>();
        SignIn signIn = menu.AddComponent<SignIn>();
        SignOut signOut = menu.AddComponent<SignOut>();
        Achievements achievements = menu.AddComponent<Achievements>();
        LeaderBoard leaderBoard = menu.AddComponent<LeaderBoard>();
        LoadSceneOnClick loader = menu.AddComponent<LoadSceneOnClick>();
        QuitOnClick quit = menu.AddComponent<QuitOnClick>();
        ButtonTo("SignInButton", click.PlaySoundEffect, signIn.GSignIn);
        ButtonTo("SignOutButton", click.PlaySoundEffect, signOut.SignOutBtn);
        ButtonTo("AchievementsButton", click.PlaySoundEffect, achievements.ShowAchievements);
        ButtonTo("LeaderboardButton", click.PlaySoundEffect, leaderBoard.ShowLeaderBoard);
        ButtonTo("VsComputerButton", click.PlaySoundEffect, () => loader.LoadByIndex(VsComputerScene));
        ButtonTo("QuitButton", click.PlaySoundEffect, quit.Quite);
    }

    /// <summary>The build index of the battle against the computer.</summary>
    public const int VsComputerScene = 2;

    static GameObject Part(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = Make(name, parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Body(string name, string tag, Vector2 size)
    {
        GameObject g = Make(name);
        g.tag = tag;
        g.layer = LayerMask.NameToLayer("Player");
        g.AddComponent<Rigidbody2D>().mass = 10;
        g.AddComponent<Collider2D>().size = size;
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

    /// <summary>The prefab of a player's tank: hull, tracks, barrel with its gun, decal, shield,
    /// flare launcher and smoke, with the scripts that drive it (player two's are the P2 ones,
    /// their parts named with P2; a remote player's tank has the scripts that mirror the
    /// opponent's messages).</summary>
    public static GameObject PlayerTank(bool two = false, bool remote = false)
    {
        string p = two ? "P2" : "";
        GameObject tank = Body(two ? "PlayerTwoTank" : "PlayerOneTank", two ? "Player Two" : "Player One", new Vector2(2, 2));
        tank.AddComponent<AudioSource>();
        GameObject tracks = Part("Tracks", tank.transform, 0, -0.4f);
        tracks.AddComponent<Animator>();
        float side = two ? -1 : 1;
        GameObject pivot = Part("BarrelPivot" + p, tank.transform, 0.2f * side, 0.4f);
        GameObject gun = Part("Gun" + p, Part("Barrel" + p, pivot.transform, 0.5f).transform, 0.6f);
        Part("Decal", tank.transform).AddComponent<SpriteRenderer>();
        GameObject shield = Part("Shield", tank.transform);
        shield.AddComponent<SpriteRenderer>();
        shield.AddComponent<Collider2D>().size = new Vector2(3, 2);
        Part("FlareLaunch" + p, tank.transform, -0.5f * side, 0.5f);
        Part("TankSmoke", tank.transform, -0.8f * side, 0.2f).AddComponent<TankSmokeUp>().tankDir = tank;
        GameObject wreck = Engine.AsPrefab(Make("Wreck" + p));
        wreck.AddComponent<SpriteRenderer>();

        dynamic health = tank.AddComponent(remote ? (two ? typeof(HealthScriptP2MP) : typeof(HealthScriptMP)) : two ? typeof(HealthScriptP2) : typeof(HealthScript));
        health.hp = health.maxHealth = 200f;
        health.player = wreck;
        health.tankExplosion = Prefab("Prefab/Explosions/TankExplosion");
        health.shieldImage = shield;
        tank.AddComponent<CenterOfMass>().com = new Vector2(0, -0.3f);
        dynamic barrel = tank.AddComponent(remote ? (two ? typeof(BarrelP2MP) : typeof(BarrelMP)) : two ? typeof(BarrelP2) : typeof(Barrel));
        barrel.barrel = pivot;
        dynamic cannon = tank.AddComponent(remote ? (two ? typeof(FireCannonP2MP) : typeof(FireCannonMP)) : two ? typeof(FireCannonP2) : typeof(FireCannon));
        cannon.Bullet_Emitter = gun;
        cannon.launchSmoke = Prefab("Prefab/Explosions/TankExplosion");
        if (remote) tank.AddComponent(two ? typeof(MoveMPP2) : typeof(MoveMPP1));
        else
        {
            dynamic move = tank.AddComponent(two ? typeof(MoveTankP2) : typeof(MoveTank));
            move.tankMove = tank.GetComponent<AudioSource>();
            move.tracks = tracks;
            cannon.Shell = Prefab("Prefab/Weapons/01-Basic Shell");
            cannon.shellSprite = Resources.Load<Sprite>("WeaponSprites/01-Basic Shell");
        }
        cannon.shootSound = new AudioClip { name = "shot" + p };
        return Engine.AsPrefab(tank);
    }

    /// <summary>The prefab of the computer's tank, which aims and fires on its own.</summary>
    public static GameObject EnemyTank()
    {
        GameObject tank = Body("EnemyTank", "Enemy", new Vector2(2, 2));
        GameObject pivot = Part("BarrelPivot", tank.transform, -0.2f, 0.4f);
        GameObject gun = Part("Gun", Part("Barrel", pivot.transform, 0.5f).transform, 0.6f);
        GameObject wreck = Engine.AsPrefab(Make("EnemyWreck"));
        HealthEnemyScript health = tank.AddComponent<HealthEnemyScript>();
        health.player = wreck;
        health.tankExplosion = Prefab("Prefab/Explosions/TankExplosion");
        EnemyAI ai = tank.AddComponent<EnemyAI>();
        ai.Bullet_Emitter = gun;
        string[] weapons = { "01-Basic Shell", "02-Advanced-Shell", "03-rocket", "10-Napalm", "09-ClusterBombActual", "11-FireBall", "14-StickyGrenade", "19-FreezeBomb" };
        FieldInfo[] slots = { typeof(EnemyAI).GetField("shell"), typeof(EnemyAI).GetField("ashell"), typeof(EnemyAI).GetField("rocket"), typeof(EnemyAI).GetField("napalm"),
            typeof(EnemyAI).GetField("clusterBomb"), typeof(EnemyAI).GetField("fireBall"), typeof(EnemyAI).GetField("stickyGrenade"), typeof(EnemyAI).GetField("freezeBomb") };
        for (int i = 0; i < slots.Length; i++) slots[i].SetValue(ai, Prefab("Prefab/Weapons/" + weapons[i]));
        ai.shootSound = new AudioClip { name = "enemy shot" };
        EnemyBarrel barrel = tank.AddComponent<EnemyBarrel>();
        barrel.barrel = pivot;
        barrel.sightStart = Part("SightStart", tank.transform, -1.5f, 0.5f);
        barrel.sightEnd = Part("SightEnd", tank.transform, -6f, 1.5f);
        return Engine.AsPrefab(tank);
    }

    static T Under<T>(T component, Transform parent) where T : Component
    {
        component.transform.SetParent(parent, false);
        return component;
    }

    /// <summary>What every battle scene holds: the player and sound objects and the ground.</summary>
    public static void Battlefield()
    {
        Make("PlayerControl").AddComponent<PlayerControl>();
        GameObject sound = Make("SoundFXManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundFXManager>();
        GameObject ground = Make("Ground");
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(0, -1.5f, 0);
        ground.AddComponent<Collider2D>().size = new Vector2(200, 1);
        Make("Player1Spawn").transform.position = new Vector3(-10, 0, 0);
    }

    /// <summary>A player's HUD that the tank scripts look up (player two's named with P2), the
    /// aiming controls under the given panel, and the weapon picker.</summary>
    public static void Hud(bool two, CanvasGroup controls)
    {
        string p = two ? "P2" : "";
        Make(two ? "HealthPlayerTwo" : "Health").AddComponent<Image>();
        Label(two ? "HPTextP2" : "HPText");
        Make("CurrentWeapon" + p).AddComponent<Image>();
        Label("WeaponAmount" + p);
        Under(SliderNamed("PowerSlider" + p, 0, 200), controls.transform).value = 100;
        Under(SliderNamed("Barrel Angle" + p, 0, 90), controls.transform).value = 45;
        Under(ButtonTo("FireButton" + p), controls.transform);
    }

    /// <summary>A weapon picker: a one-column grid of weapon buttons scrolled past a marker.</summary>
    public static dynamic WeaponPicker(System.Type inventoryType, System.Type activeScript, string p = "")
    {
        GameObject picker = Make("Inventory" + p);
        picker.AddComponent<RectTransform>().sizeDelta = new Vector2(80, 240);
        picker.AddComponent<GridLayoutGroup>();
        dynamic inventory = picker.AddComponent(inventoryType);
        GameObject compare = Make("PositionCompare" + p);
        compare.AddComponent<RectTransform>();
        GameObject prefab = Make("WeaponButton" + p);
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<Button>();
        prefab.AddComponent<InGameItemDisplay>();
        Part("Icon", prefab.transform).AddComponent<Image>();
        Image inactive = Part("Inactive", prefab.transform).AddComponent<Image>();
        inactive.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        ((dynamic)prefab.AddComponent(activeScript)).inactive = inactive;
        inventory.buttonPrefab = Engine.AsPrefab(prefab);
        inventory.buttonContainer = picker.transform;
        inventory.currentWeaponImage = GameObject.Find("CurrentWeapon" + p).GetComponent<Image>();
        inventory.weaponAmount = GameObject.Find("WeaponAmount" + p).GetComponent<Text>();
        inventory.panel = (RectTransform)picker.transform;
        inventory.center = (RectTransform)compare.transform;
        return inventory;
    }

    /// <summary>The panel that shows the winner when the match is over, with a way back to the
    /// menu.</summary>
    public static void GameOverPanel()
    {
        GameOver gameOver = Panel("GameOverPanel").gameObject.AddComponent<GameOver>();
        gameOver.winnerImage = Make("WinnerImage", gameOver.transform).AddComponent<Image>();
        gameOver.blueSprite = new Sprite { name = "blue wins" };
        gameOver.redSprite = new Sprite { name = "red wins" };
        LoadSceneOnClick menu = gameOver.gameObject.AddComponent<LoadSceneOnClick>();
        Under(ButtonTo("MenuButton", () => menu.LoadByIndex(0)), gameOver.transform);
    }

    /// <summary>Scene 2: a battle against the computer, with its pre-match shop.</summary>
    public static void VsComputer()
    {
        GameObject turnControl = Make("TurnControl");
        TurnControl turn = turnControl.AddComponent<TurnControl>();
        turn.vsPC = true;
        CanvasGroup controls = Panel("PlayerOneControls", true);
        turnControl.AddComponent<PlayerTurnControlScript>().playerOneControls = controls;
        Battlefield();
        Hud(false, controls);
        Make("HealthPlayerTwo").AddComponent<Image>();
        Label("HPTextP2");
        InGameInventoryVSComp inventory = WeaponPicker(typeof(InGameInventoryVSComp), typeof(ButtonActiveScript));

        AddOnBtnVsPC addOn = Wire(ButtonTo("AddOnButton").gameObject.AddComponent<AddOnBtnVsPC>());
        addOn.gameObject.AddComponent<Image>();
        addOn.flare = Prefab("Prefab/Warheads/Flare");
        addOn.laserGuide = Prefab("Prefab/Warheads/LaserGuide");
        addOn.transform.SetParent(controls.transform, false);
        HealthBtnVsPC repair = Wire(ButtonTo("RepairButton").gameObject.AddComponent<HealthBtnVsPC>());
        repair.gameObject.AddComponent<Image>();
        repair.GetComponent<Button>().onClick.AddListener(repair.UseRepairKit);
        repair.transform.SetParent(controls.transform, false);

        CanvasGroup shop = Panel("ShopPanel", true);
        GameObject shopScripts = Make("Shop", shop.transform);
        SetDifficultyScript difficulty = shopScripts.AddComponent<SetDifficultyScript>();
        Under(ButtonTo("EasyButton", difficulty.SavePlayerEasy), shop.transform);
        Under(ButtonTo("MediumButton", difficulty.SavePlayerMedium), shop.transform);
        Under(ButtonTo("HardButton", difficulty.SavePlayerHard), shop.transform);
        GameObject shopButton = Make("ShopWeaponButton");
        shopButton.AddComponent<Button>();
        shopButton.AddComponent<InGameItemDisplay>();
        Part("Icon", shopButton.transform).AddComponent<Image>();
        InGameWeaponGallery gallery = shopScripts.AddComponent<InGameWeaponGallery>();
        gallery.buttonPrefab = Engine.AsPrefab(shopButton);
        gallery.buttonContainer = Make("ShopWeapons", shop.transform).transform;
        Wire(gallery);
        ArmorBtnVSComp armor = Wire(shopScripts.AddComponent<ArmorBtnVSComp>());
        armor.plusArmorRating = 50;
        armor.cost = 300;
        BuyRepairPackVsPC kit = Wire(shopScripts.AddComponent<BuyRepairPackVsPC>());
        BuyShieldGeneratorVsPC shield = Wire(shopScripts.AddComponent<BuyShieldGeneratorVsPC>());
        BuyFlaresVsPC flares = Wire(shopScripts.AddComponent<BuyFlaresVsPC>());
        BuyGuidesVsPC guides = Wire(shopScripts.AddComponent<BuyGuidesVsPC>());
        Under(ButtonTo("ArmorButton", armor.SelectArmor), shop.transform);
        Under(ButtonTo("RepairKitButton", kit.BuyRepair), shop.transform);
        Under(ButtonTo("ShieldButton", shield.SelectShield), shop.transform);
        Under(ButtonTo("FlaresButton", flares.SelectFlare), shop.transform);
        Under(ButtonTo("GuidesButton", guides.SelectGuides), shop.transform);
        foreach (string shared in new[] { "purchase", "addBundle", "subtractBundle" }) GameObject.Find(shared).transform.SetParent(shop.transform, false);

        LoadLevel level = shopScripts.AddComponent<LoadLevel>();
        level.player = PlayerTank();
        level.enemy = EnemyTank();
        level.spawnOne = GameObject.Find("Player1Spawn");
        level.spawnTwo = Make("Player2Spawn");
        level.spawnTwo.transform.position = new Vector3(10, 0, 0);
        level.inv = inventory.gameObject;
        TurnPanelClose close = shopScripts.AddComponent<TurnPanelClose>();
        close.closePanel = shop;
        close.nonPlayerClosePanel = Panel("ShopBackground", true);
        Under(ButtonTo("StartButton", level.StartLevel, addOn.AddOnBtnSetup, repair.SetupHealthBtn, close.TransitionPanel), shop.transform);

        GameOverPanel();
    }
}