// The scenes the engine would load, built as the scene files hold them: the objects the game's
// scripts look up, with those scripts attached and their inspector values and button wiring set.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builders that fill each registered scene with its objects. The small helpers (Make, Label,
/// Panel, ButtonTo, SliderNamed, Part, Under) create named objects. The scene methods combine them,
/// set the game scripts' fields and find earlier objects by name with GameObject.Find. Because so
/// many links go by name, the order of creation inside a scene matters: an object must exist before
/// a later Find, Into or Wire looks for it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Creates an empty named object. With a parent it is attached with worldPositionStays false,
    /// so a later localPosition is measured from that parent.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // Without a parent the object stays at the top of the scene, where GameObject.Find can
        // still reach it by name.
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// A Text object whose text starts as given, empty by default. Program.Screen prints every
    /// active Text under its object's name, so these names are also what a maintainer sees in the
    /// console.
    /// </summary>
    public static Text Label(string name, string text = "", Transform parent = null)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A CanvasGroup panel that starts either fully shown (alpha 1, taking input) or fully hidden
    /// (alpha 0, no input, not blocking raycasts). Program.Visible treats alpha 0 on the panel or
    /// on any parent panel as hidden, so children of a hidden panel report hidden too.
    /// </summary>
    public static CanvasGroup Panel(string name, bool shown = false, Transform parent = null)
    {
        CanvasGroup c = Make(name, parent).AddComponent<CanvasGroup>();
        c.alpha = shown ? 1 : 0;
        // Input follows visibility so the buttons under a hidden panel cannot be pressed.
        // Program's click command only takes buttons whose IsInteractable is true, and Unity's
        // Selectable.IsInteractable also reads the interactable flag of parent canvas groups.
        c.interactable = c.blocksRaycasts = shown;
        return c;
    }

    /// <summary>
    /// A top-level button whose listeners are added in the order given, so a click runs them in
    /// that order. For example, the menu buttons play the click sound first and then run their own
    /// action.
    /// </summary>
    public static Button ButtonTo(string name, params UnityAction[] onClick)
    {
        Button b = Make(name).AddComponent<Button>();
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    /// <summary>
    /// A top-level slider with the given range, 0 to 1 by default. Its value is left as the Slider
    /// starts it; callers such as Hud set it afterwards.
    /// </summary>
    public static Slider SliderNamed(string name, float min = 0, float max = 1)
    {
        Slider s = Make(name).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>The fields under which a shop's scripts show one thing, with the name of the shop's
    /// one object for it: the money, the price, the item's name and its picture.</summary>
    static readonly Dictionary<string, string> ShopFields = new Dictionary<string, string>
    {
        { "capitol2", "capitol" }, { "currentCapitol", "capitol" }, { "currentCapitol2", "capitol" }, { "currentWealth", "capitol" },
        { "currentWealth2", "capitol" }, { "costText", "cost" }, { "weaponName", "upgradeName" }, { "sprite", "upgradeImage" },
    };

    /// <summary>Sets a script's unset inspector fields of UI and sprite types to scene objects named
    /// as the fields (a shop's shared ones as ShopFields names them) and the suffix, made on first
    /// use, so scripts that name the same field share one object.</summary>
    public static T Wire<T>(T script, string suffix = "") where T : Component
    {
        // Only public fields that are still null are filled, so fields assigned before Wire keep
        // their values. Value-type fields such as floats and ints are never null, so Wire never
        // touches them; callers set numbers like cost after Wire.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            // The object name is the shared ShopFields name for a listed field that is not a
            // Sprite, otherwise the field's own name, followed by the suffix. Example:
            // currentWealth with suffix P2 becomes capitolP2, so every money field of player two's
            // shop points at one Text. A Sprite field called sprite keeps its own name and does
            // not become upgradeImage.
            string name = (ShopFields.TryGetValue(f.Name, out string shared) && f.FieldType != typeof(Sprite) ? shared : f.Name) + suffix;
            // The lookup comes before any creation, so the first script to name a field makes the
            // object and later scripts reuse it. GameObject.Find only sees active objects; the
            // panels made here stay active and are hidden only through alpha.
            GameObject g = GameObject.Find(name);
            // Sprites are never shared: each Sprite field gets a fresh Sprite named after the
            // field, without the suffix.
            if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(GameObject)) f.SetValue(script, g ?? Make(name));
            else if (g != null && typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, g.GetComponent(f.FieldType));
            else if (f.FieldType == typeof(Text)) f.SetValue(script, Label(name));
            else if (f.FieldType == typeof(Image)) f.SetValue(script, Make(name).AddComponent<Image>());
            else if (f.FieldType == typeof(CanvasGroup)) f.SetValue(script, Panel(name));
            else if (f.FieldType == typeof(Slider)) f.SetValue(script, SliderNamed(name));
            else if (f.FieldType == typeof(Button))
            {
                // Reached only when no object has that name. The new button gets a child Text with
                // Label appended, so a field purchase yields a button purchase with a child
                // purchaseLabel. An existing object is taken by the Component branch above and
                // gets no new label. A Component field of a type not listed here, with no object
                // of its name, stays null.
                Button b = ButtonTo(name);
                Label(name + "Label", "", b.transform);
                f.SetValue(script, b);
            }
        }
        // Returns the same script, so calls can be nested as in Wire(scripts.AddComponent<...>())
        // and the result used at once.
        return script;
    }

    /// <summary>Moves the named scene objects under a panel.</summary>
    static void Into(Component panel, params string[] names)
    {
        // Each name must already exist and be active. If GameObject.Find returns null, reading
        // transform throws. PreMatchShop relies on its Wire calls having just created these
        // objects.
        foreach (string name in names) GameObject.Find(name).transform.SetParent(panel.transform, false);
    }

    /// <summary>The build indices of the scenes the game loads.</summary>
    public const int GarageScene = 1, VsComputerScene = 2, HotSeatScene = 3, CampaignShopScene = 5, LevelMapScene = 6, CampaignLevelScene = 7, TutorialScene = 8;
    /// <summary>
    /// Build indices of the online maps, all built by OnlineMap. Entry 3 is build index 43, the map
    /// the friend-match button loads.
    /// </summary>
    public static readonly int[] OnlineMaps = { 4, 41, 42, 43, 44, 45 };

    /// <summary>Registers every scene in the build, as the engine's build settings list them;
    /// each holds the invitation panel, since GlobalControl runs in all of them.</summary>
    public static void RegisterAll()
    {
        // Every scene's build action runs the scene method and then InvitePanel. InvitePanel comes
        // last so it can tell whether the scene already made a SettingUpPanel.
        void Register(int index, string name, System.Action build) { Engine.RegisterScene(index, name, () => { build(); InvitePanel(); }); }
        // Index 0 is the scene Program.Main loads first.
        Register(0, "MainMenu", MainMenu);
        Register(GarageScene, "Garage", Garage);
        Register(VsComputerScene, "VsComputer", VsComputer);
        Register(HotSeatScene, "HotSeat", HotSeat);
        // Six registrations sharing one builder; only the index and the name differ, for example
        // OnlineMap41 at index 41.
        foreach (int map in OnlineMaps) Register(map, "OnlineMap" + map, OnlineMap);
        Register(CampaignShopScene, "CampaignShop", CampaignShop);
        Register(LevelMapScene, "LevelMap", LevelMap);
        // Build index 7 is registered under the name Level1 and built by CampaignLevel.
        Register(CampaignLevelScene, "Level1", CampaignLevel);
        Register(TutorialScene, "Tutorial", Tutorial);
    }

    /// <summary>Scene 0: the main menu.</summary>
    public static void MainMenu()
    {
        // GlobalControl's music field points at the AudioSource on its own object. The AudioSource
        // is added first, so GetComponent finds it.
        GameObject global = Make("GlobalControl");
        global.AddComponent<AudioSource>();
        global.AddComponent<GlobalControl>().music = global.GetComponent<AudioSource>();

        GameObject sound = Make("SoundFXManager");
        sound.AddComponent<AudioSource>();
        // Each manager's volume field points at its own slider, created at the top of the scene
        // with the default 0 to 1 range.
        sound.AddComponent<SoundFXManager>().fxVolume = SliderNamed("FXSlider");
        GameObject music = Make("MusicControl");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicControl>().musicVolume = SliderNamed("MusicSlider");
        Panel("OptionsBG");

        // Menu carries the scripts the menu buttons call, so one SoundEffectButton and one
        // LoadSceneOnClick serve every button below.
        GameObject menu = Make("Menu");
        SoundEffectButton click = menu.AddComponent<SoundEffectButton>();
        LoadSceneOnClick loader = menu.AddComponent<LoadSceneOnClick>();
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.firstRunPanel = Panel("FirstRunPanel");
        manager.gold = Label("GoldText");
        manager.gold2 = Label("GoldText2");
        // Both first-run buttons call TutorialAsked first. Yes then loads the tutorial scene; no
        // closes the dialog by passing the first-run panel to CloseDialog as both dialog and
        // companion.
        Under(ButtonTo("TutorialYesButton", manager.TutorialAsked, () => loader.LoadByIndex(TutorialScene)), manager.firstRunPanel.transform);
        Under(ButtonTo("TutorialNoButton", manager.TutorialAsked, CloseDialog(manager.firstRunPanel, manager.firstRunPanel)), manager.firstRunPanel.transform);
        Make("GameStartup").AddComponent<GameStartup>();

        // The splash panel starts shown. Its three fade images are its children, and the fade
        // lasts 1 second.
        LoadMain splash = Make("LoadMain").AddComponent<LoadMain>();
        splash.splashPanel = Panel("SplashPanel", true);
        splash.fadeCover = Make("FadeCover", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeOverlay = Make("FadeOverlay", splash.splashPanel.transform).AddComponent<Image>();
        splash.blackBg = Make("BlackBg", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeDuration = 1f;
        TipText tip = Make("TipText").AddComponent<TipText>();
        // TipText writes into a Text on its own object. That Text's object name, TipText, is what
        // Program.Screen reports.
        tip.tip = tip.gameObject.AddComponent<Text>();

        // GoogleText and MessageText keep no reference here and are reachable only by their names.
        // The close button fades the message panel alone.
        Label("GoogleText");
        CanvasGroup message = Panel("MessagePanel");
        Label("MessageText", "", message.transform);
        Under(ButtonTo("MessageCloseButton", CloseDialog(message, message)), message.transform);

        SignIn signIn = menu.AddComponent<SignIn>();
        SignOut signOut = menu.AddComponent<SignOut>();
        Achievements achievements = menu.AddComponent<Achievements>();
        LeaderBoard leaderBoard = menu.AddComponent<LeaderBoard>();
        QuitOnClick quit = menu.AddComponent<QuitOnClick>();
        // Each button plays the click sound before its own action, following the listener order
        // ButtonTo keeps.
        ButtonTo("SignInButton", click.PlaySoundEffect, signIn.GSignIn);
        ButtonTo("SignOutButton", click.PlaySoundEffect, signOut.SignOutBtn);
        ButtonTo("AchievementsButton", click.PlaySoundEffect, achievements.ShowAchievements);
        ButtonTo("LeaderboardButton", click.PlaySoundEffect, leaderBoard.ShowLeaderBoard);
        ButtonTo("GarageButton", click.PlaySoundEffect, () => loader.LoadByIndex(GarageScene));
        ButtonTo("CampaignButton", click.PlaySoundEffect, () => loader.LoadByIndex(LevelMapScene));
        ButtonTo("VsComputerButton", click.PlaySoundEffect, () => loader.LoadByIndex(VsComputerScene));
        ButtonTo("HotSeatButton", click.PlaySoundEffect, () => loader.LoadByIndex(HotSeatScene));
        ButtonTo("QuitButton", click.PlaySoundEffect, quit.Quite);

        // Online play: matchmaking, a friend match on the fourth map, the inbox.
        GameObject online = Make("Online");
        // GPSGameType and LoadInviteScene sit together on the Online object and serve the three
        // online buttons below.
        GPSGameType gameType = online.AddComponent<GPSGameType>();
        LoadInviteScene friendMatch = online.AddComponent<LoadInviteScene>();
        ButtonTo("QuickMatchButton", click.PlaySoundEffect, gameType.SetPlayModeQuickStart);
        // The friend match loads OnlineMaps[3], which is build index 43.
        ButtonTo("FriendMatchButton", click.PlaySoundEffect, () => friendMatch.LoadInviteByIndex(OnlineMaps[3]));
        ButtonTo("InboxButton", click.PlaySoundEffect, gameType.OpenGameInbox);
        CanvasGroup settingUp = Panel("SettingUpPanel");
        Label("SettingUpText", "", settingUp.transform);
        // The leave button is a child of the hidden setting-up panel, so it can be clicked only
        // once that panel is made interactable.
        Under(ButtonTo("LeaveButton", online.AddComponent<LeaveMatchMaking>().ExitMatchMaking), settingUp.transform);
    }

    /// <summary>The pause panel that Escape shows outside the menus, with a way back to the
    /// menu (by default the scene load; online, leaving the room).</summary>
    static void PausePanel(UnityAction toMenu = null)
    {
        // Each call makes a new, hidden OptionsBG panel with a QuitToMenuButton. MainMenu makes
        // its own OptionsBG and does not call this.
        WayToMenu(Panel("OptionsBG"), "QuitToMenuButton", toMenu);
    }

    /// <summary>A panel's button back to the menu: the given action, or else the scene load.</summary>
    static void WayToMenu(Component panel, string button, UnityAction toMenu)
    {
        // With no action given, a LoadSceneOnClick is added to the panel's own object and the
        // button loads scene 0. The online map passes ExitGame instead.
        if (toMenu == null)
        {
            LoadSceneOnClick loader = panel.gameObject.AddComponent<LoadSceneOnClick>();
            toMenu = () => loader.LoadByIndex(0);
        }
        // The button is parented to the panel, so the panel's canvas group decides whether it can
        // be clicked.
        Under(ButtonTo(button, toMenu), panel.transform);
    }

    /// <summary>The invitation panel, which the game shows in whatever scene is open when an
    /// invitation comes; Decline also closes it. The room an accepted invitation sets up reports
    /// on the setting-up panel, made here where the scene has none.</summary>
    static void InvitePanel()
    {
        // MainMenu already has a SettingUpPanel, so a bare panel with its text is added only in
        // the other scenes. Find works here because hidden panels stay active.
        if (GameObject.Find("SettingUpPanel") == null) Label("SettingUpText", "", Panel("SettingUpPanel").transform);
        CanvasGroup invite = Panel("InvitePanel");
        MPInviteBtns inviteButtons = invite.gameObject.AddComponent<MPInviteBtns>();
        Label("InviteText", "", invite.transform);
        // Accept and Decline both call the MPInviteBtns script on the invitation panel. Decline's
        // second listener then fades that panel out.
        Under(ButtonTo("AcceptButton", inviteButtons.AcceptInvite), invite.transform);
        Under(ButtonTo("DeclineButton", inviteButtons.DeclineInvite, CloseDialog(invite, invite)), invite.transform);
    }

    /// <summary>
    /// A child placed at a local offset. For example, Part("Tracks", tank, 0, -0.4f) sits 0.4 below
    /// the tank's origin.
    /// </summary>
    static GameObject Part(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = Make(name, parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// A physical body: a tag, the Player layer, a rigidbody of mass 10, a collider of the given
    /// size and a sprite renderer. Flight rolls only bodies tagged Player One or Player Two and
    /// flies only those tagged Projectile, so a body tagged Enemy stays where it is placed.
    /// </summary>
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

    /// <summary>
    /// Loads a prefab from a Resources path. Unity's Resources.Load gives null when nothing is
    /// found there.
    /// </summary>
    static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

    /// <summary>The prefab of a player's tank: hull, tracks, barrel with its gun, decal, shield,
    /// flare launcher and smoke, with the scripts that drive it (player two's are the P2 ones,
    /// their parts named with P2; a remote player's tank has the scripts that mirror the
    /// opponent's messages).</summary>
    public static GameObject PlayerTank(bool two = false, bool remote = false)
    {
        // p is the part-name suffix: empty for player one and P2 for player two, as in
        // BarrelPivotP2 or FlareLaunchP2.
        string p = two ? "P2" : "";
        GameObject tank = Body(two ? "PlayerTwoTank" : "PlayerOneTank", two ? "Player Two" : "Player One", new Vector2(2, 2));
        tank.AddComponent<AudioSource>();
        GameObject tracks = Part("Tracks", tank.transform, 0, -0.4f);
        tracks.AddComponent<Animator>();
        // side mirrors the x offsets for player two. The pivot goes to -0.2 instead of 0.2, the
        // flare launcher to -0.6, and the smoke to +0.8 instead of -0.8.
        float side = two ? -1 : 1;
        GameObject pivot = Part("BarrelPivot" + p, tank.transform, 0.2f * side, 0.4f);
        // The gun is the barrel's child and the barrel is the pivot's child, so turning the pivot
        // swings both. The gun sits 0.6 beyond the barrel, which sits 0.5 from the pivot.
        GameObject gun = Part("Gun" + p, Part("Barrel" + p, pivot.transform, 0.5f).transform, 0.6f);
        // The decal becomes the tank's child 2, after Tracks (0) and the barrel pivot (1).
        // Program.Screen reads it with GetChild(2), and the look pickers expect it there, so
        // adding another direct child before it would shift it.
        Part("Decal", tank.transform).AddComponent<SpriteRenderer>();
        GameObject shield = Part("Shield", tank.transform);
        shield.AddComponent<SpriteRenderer>();
        // The shield's collider is wider than the hull's (3 by 2 against 2 by 2). Program.Screen
        // reports "shield up" only while this collider is enabled.
        shield.AddComponent<Collider2D>().size = new Vector2(3, 2);
        GameObject flares = Part("FlareLaunch" + p, tank.transform, 0.6f * side, 1.2f);
        // Player one's launcher is held tilted towards the opponent; player two's mirrors it.
        if (two) flares.transform.localRotation = Quaternion.Euler(0, 0, 25);
        else flares.AddComponent<FlareBarrel>();
        // TankSmokeUp's tankDir points back at the tank it is mounted on.
        Part("TankSmoke", tank.transform, -0.8f * side, 0.2f).AddComponent<TankSmokeUp>().tankDir = tank;
        // The wreck is a separate object, not a child of the tank; it is given to the health
        // script's player field below.
        GameObject wreck = Engine.AsPrefab(Make("Wreck" + p));
        wreck.AddComponent<SpriteRenderer>();

        // The type depends on both flags: remote picks one of the MP health scripts, otherwise one
        // of the local ones, and two picks the P2 version. dynamic lets one block of assignments
        // serve all four types; each field name is resolved only when the assignment runs.
        dynamic health = tank.AddComponent(remote ? (two ? typeof(HealthScriptP2MP) : typeof(HealthScriptMP)) : two ? typeof(HealthScriptP2) : typeof(HealthScript));
        // Full health at the start: hp and maxHealth are both 200.
        health.hp = health.maxHealth = 200f;
        health.player = wreck;
        health.tankExplosion = Prefab("Prefab/Explosions/TankExplosion");
        health.shieldImage = shield;
        tank.AddComponent<CenterOfMass>().com = new Vector2(0, -0.3f);
        // Barrel and cannon follow the same four-way choice as the health script; the barrel
        // script turns the pivot made above.
        dynamic barrel = tank.AddComponent(remote ? (two ? typeof(BarrelP2MP) : typeof(BarrelMP)) : two ? typeof(BarrelP2) : typeof(Barrel));
        barrel.barrel = pivot;
        dynamic cannon = tank.AddComponent(remote ? (two ? typeof(FireCannonP2MP) : typeof(FireCannonMP)) : two ? typeof(FireCannonP2) : typeof(FireCannon));
        cannon.Bullet_Emitter = gun;
        cannon.launchSmoke = Prefab("Prefab/Explosions/TankExplosion");
        // A remote tank gets the MoveMP scripts and no shell prefab or shell sprite. Only the
        // local branch below sets the cannon's ammunition.
        if (remote)
        {
            // The mover that mirrors the opponent's messages: MoveMPP2 for player two, MoveMPP1
            // for player one.
            tank.AddComponent(two ? typeof(MoveMPP2) : typeof(MoveMPP1));
            // The local scripts that this side's blasts look up on a player's body; the opponent's
            // device runs them, so here they stay switched off.
            foreach (System.Type local in two ? new[] { typeof(HealthScriptP2), typeof(MoveTankP2) } : new[] { typeof(HealthScript), typeof(MoveTank) })
                ((Behaviour)tank.AddComponent(local)).enabled = false;
        }
        else
        {
            // Only a local tank gets a mover, using the tank's AudioSource and the Tracks object,
            // along with the basic shell and its sprite.
            dynamic move = tank.AddComponent(two ? typeof(MoveTankP2) : typeof(MoveTank));
            move.tankMove = tank.GetComponent<AudioSource>();
            move.tracks = tracks;
            cannon.Shell = Prefab("Prefab/Weapons/01-Basic Shell");
            cannon.shellSprite = Resources.Load<Sprite>("WeaponSprites/01-Basic Shell");
        }
        // Every tank gets a shot clip, named shot or shotP2.
        cannon.shootSound = new AudioClip { name = "shot" + p };
        // The tank is handed to Engine.AsPrefab only after all its parts and scripts are in place.
        return Engine.AsPrefab(tank);
    }

    /// <summary>The prefab of the computer's tank, which aims and fires on its own.</summary>
    public static GameObject EnemyTank()
    {
        // Tagged Enemy, so Flight leaves it where it spawns. Its pivot is at -0.2, mirrored like
        // player two's.
        GameObject tank = Body("EnemyTank", "Enemy", new Vector2(2, 2));
        GameObject pivot = Part("BarrelPivot", tank.transform, -0.2f, 0.4f);
        GameObject gun = Part("Gun", Part("Barrel", pivot.transform, 0.5f).transform, 0.6f);
        // Like the player tanks, the wreck is a separate object given to the health script.
        GameObject wreck = Engine.AsPrefab(Make("EnemyWreck"));
        HealthEnemyScript health = tank.AddComponent<HealthEnemyScript>();
        health.player = wreck;
        health.tankExplosion = Prefab("Prefab/Explosions/TankExplosion");
        EnemyAI ai = tank.AddComponent<EnemyAI>();
        ai.Bullet_Emitter = gun;
        // weapons and slots pair by index: EnemyAI slot i gets Prefab/Weapons/weapons[i], so
        // napalm gets 10-Napalm and freezeBomb gets 19-FreezeBomb. Both arrays must keep the same
        // length and order, and each name must be a public field of EnemyAI or SetValue is called
        // on null.
        string[] weapons = { "01-Basic Shell", "02-Advanced-Shell", "03-rocket", "10-Napalm", "09-ClusterBombActual", "11-FireBall", "14-StickyGrenade", "19-FreezeBomb" };
        FieldInfo[] slots = { typeof(EnemyAI).GetField("shell"), typeof(EnemyAI).GetField("ashell"), typeof(EnemyAI).GetField("rocket"), typeof(EnemyAI).GetField("napalm"),
            typeof(EnemyAI).GetField("clusterBomb"), typeof(EnemyAI).GetField("fireBall"), typeof(EnemyAI).GetField("stickyGrenade"), typeof(EnemyAI).GetField("freezeBomb") };
        for (int i = 0; i < slots.Length; i++) slots[i].SetValue(ai, Prefab("Prefab/Weapons/" + weapons[i]));
        ai.shootSound = new AudioClip { name = "enemy shot" };
        EnemyBarrel barrel = tank.AddComponent<EnemyBarrel>();
        barrel.barrel = pivot;
        // The sight runs leftwards from the enemy: it starts 1.5 left and 0.5 up and ends 6 left
        // and 1.5 up.
        barrel.sightStart = Part("SightStart", tank.transform, -1.5f, 0.5f);
        barrel.sightEnd = Part("SightEnd", tank.transform, -6f, 1.5f);
        return Engine.AsPrefab(tank);
    }

    /// <summary>
    /// Reparents a component's object while keeping its local values, and returns the same
    /// component so a creation call can be wrapped inline.
    /// </summary>
    static T Under<T>(T component, Transform parent) where T : Component
    {
        component.transform.SetParent(parent, false);
        return component;
    }

    /// <summary>What every battle scene holds: the player and sound objects and the ground.</summary>
    public static void Battlefield()
    {
        // Each battle scene gets its PlayerControl and sound manager from here. The ground is on
        // the Ground layer, 200 wide and centred at y -1.5. Shells meet it through Flight's
        // linecast.
        Make("PlayerControl").AddComponent<PlayerControl>();
        GameObject sound = Make("SoundFXManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundFXManager>();
        GameObject ground = Make("Ground");
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(0, -1.5f, 0);
        ground.AddComponent<Collider2D>().size = new Vector2(200, 1);
        // Player1Spawn at x -10 is made for every battle scene; the scenes that need a
        // Player2Spawn add it themselves at x 10.
        Make("Player1Spawn").transform.position = new Vector3(-10, 0, 0);
    }

    /// <summary>A player's HUD that the tank scripts look up (player two's named with P2), the
    /// aiming controls under the given panel, with the power stepper and its readout.</summary>
    public static void Hud(bool two, CanvasGroup controls)
    {
        // Two names follow their own pattern: HealthPlayerTwo and HPTextP2. The other HUD names
        // just add P2.
        string p = two ? "P2" : "";
        Make(two ? "HealthPlayerTwo" : "Health").AddComponent<Image>();
        Label(two ? "HPTextP2" : "HPText");
        // CurrentWeapon and WeaponAmount must exist before WeaponPicker runs, which finds them by
        // these names.
        Make("CurrentWeapon" + p).AddComponent<Image>();
        Label("WeaponAmount" + p);
        // Power runs from 0 to 200 and starts at 100; the barrel angle runs from 0 to 90 and
        // starts at 45. Both sit under the controls panel, so they can be used only while it is
        // interactable.
        Slider power = Under(SliderNamed("PowerSlider" + p, 0, 200), controls.transform);
        power.value = 100;
        Under(SliderNamed("Barrel Angle" + p, 0, 90), controls.transform).value = 45;
        Under(ButtonTo("FireButton" + p), controls.transform);
        // The stepper and the readout both point at the power slider, so PowerUp and PowerDown
        // change the same value that PowerText shows.
        SliderButtonScript stepper = Make("PowerStepper" + p, controls.transform).AddComponent<SliderButtonScript>();
        stepper.slider = power;
        Under(ButtonTo("PowerUp" + p, stepper.sliderIncrease), controls.transform);
        Under(ButtonTo("PowerDown" + p, stepper.sliderDecrease), controls.transform);
        SliderText readout = Make("PowerText" + p, controls.transform).AddComponent<SliderText>();
        readout.text = readout.gameObject.AddComponent<Text>();
        readout.sliderAmount = power;
    }

    /// <summary>A weapon picker: a one-column grid of weapon buttons scrolled past a marker, under
    /// the given panel.</summary>
    public static dynamic WeaponPicker(System.Type inventoryType, System.Type activeScript, string p = "", Component panel = null)
    {
        // Returns dynamic so each caller can assign the result to its own inventory type. With no
        // panel the picker sits at the top of the scene.
        GameObject picker = Make("Inventory" + p, panel?.transform);
        picker.AddComponent<RectTransform>().sizeDelta = new Vector2(80, 240);
        picker.AddComponent<GridLayoutGroup>();
        dynamic inventory = picker.AddComponent(inventoryType);
        // PositionCompare is made at the top of the scene, apart from the picker, and is given to
        // the inventory as its center.
        GameObject compare = Make("PositionCompare" + p);
        compare.AddComponent<RectTransform>();
        GameObject prefab = Make("WeaponButton" + p);
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<Button>();
        prefab.AddComponent<InGameItemDisplay>();
        Part("Icon", prefab.transform).AddComponent<Image>();
        Image inactive = Part("Inactive", prefab.transform).AddComponent<Image>();
        // The Inactive overlay starts with a canvas group at alpha 0, so it is hidden until the
        // button script changes it.
        inactive.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        ((dynamic)prefab.AddComponent(activeScript)).inactive = inactive;
        inventory.buttonPrefab = Engine.AsPrefab(prefab);
        inventory.buttonContainer = picker.transform;
        // Hud must already have run with the same suffix, or Find returns null here and reading
        // GetComponent throws.
        inventory.currentWeaponImage = GameObject.Find("CurrentWeapon" + p).GetComponent<Image>();
        inventory.weaponAmount = GameObject.Find("WeaponAmount" + p).GetComponent<Text>();
        // These casts rely on the RectTransforms added above having become the objects'
        // transforms.
        inventory.panel = (RectTransform)picker.transform;
        inventory.center = (RectTransform)compare.transform;
        return inventory;
    }

    /// <summary>The add-on and repair buttons of a match's player (player two's named with P2),
    /// outside the turn's controls, so that a shield or flares can meet the opponent's shot; the
    /// start button sets them up.</summary>
    static UnityAction[] MatchButtons(System.Type addOnType, System.Type repairType, string p = "")
    {
        // The script types come from the caller. addOnType must have public fields flare and
        // laserGuide, or GetField returns null and SetValue throws.
        Component addOn = ButtonTo("AddOnButton" + p).gameObject.AddComponent(addOnType);
        Component repair = ButtonTo("RepairButton" + p).gameObject.AddComponent(repairType);
        addOnType.GetField("flare").SetValue(addOn, Prefab("Prefab/Warheads/Flare"));
        addOnType.GetField("laserGuide").SetValue(addOn, Prefab("Prefab/Warheads/LaserGuide"));
        // The repair button's click runs UseRepairKit on the repair script.
        repair.GetComponent<Button>().onClick.AddListener(Handler(repair, "UseRepairKit"));
        // Each script gets an Image on its own object. Wire then fills its other unset UI fields
        // with the suffix, so player two's names end in P2.
        foreach (Component script in new[] { addOn, repair })
        {
            script.gameObject.AddComponent<Image>();
            Wire(script, p);
        }
        // Returned in a fixed order: [0] sets up the add-on and [1] the repair button. Each
        // scene's start button runs them after its level-start action.
        return new[] { Handler(addOn, "AddOnBtnSetup"), Handler(repair, "SetupHealthBtn") };
    }

    /// <summary>A script's public handler by name, as a button's OnClick list names it.</summary>
    static UnityAction Handler(object script, string method)
    {
        // Binds a public instance method by name. Delegate.CreateDelegate throws ArgumentException
        // when no such method matches UnityAction, so a wrong name fails while the scene is built.
        return (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), script, method);
    }

    /// <summary>The panel that shows the winner when the match is over, with a way back to the
    /// menu (by default the scene load; online, leaving the room).</summary>
    public static void GameOverPanel(UnityAction toMenu = null)
    {
        // The game-over panel starts hidden. The winner image is its child, and the two sprites
        // are named for each winner.
        GameOver gameOver = Panel("GameOverPanel").gameObject.AddComponent<GameOver>();
        gameOver.winnerImage = Make("WinnerImage", gameOver.transform).AddComponent<Image>();
        gameOver.blueSprite = new Sprite { name = "blue wins" };
        gameOver.redSprite = new Sprite { name = "red wins" };
        WayToMenu(gameOver, "MenuButton", toMenu);
    }

    /// <summary>
    /// Each call makes a new prefab, so every shop has its own button prefab, though all of them
    /// share one name.
    /// </summary>
    static GameObject ShopWeaponButton()
    {
        GameObject shopButton = Make("ShopWeaponButton");
        shopButton.AddComponent<Button>();
        shopButton.AddComponent<InGameItemDisplay>();
        Part("Icon", shopButton.transform).AddComponent<Image>();
        return Engine.AsPrefab(shopButton);
    }

    /// <summary>Player one's pre-match shop in the given panel: weapon bundles, armour, repair
    /// kits and add-ons, paid with the match money (hot seat's repair kits are the two-player
    /// ones).</summary>
    static GameObject PreMatchShop(CanvasGroup shop, bool hotSeat)
    {
        // The shop scripts sit on a child named Shop under the panel; VsComputer adds more scripts
        // to the returned object.
        GameObject scripts = Make("Shop", shop.transform);
        InGameWeaponGallery gallery = scripts.AddComponent<InGameWeaponGallery>();
        gallery.buttonPrefab = ShopWeaponButton();
        gallery.buttonContainer = Make("ShopWeapons", shop.transform).transform;
        // Wire runs after buttonPrefab and buttonContainer are set, so those two are kept.
        Wire(gallery);
        // Armour gives +50 rating for a cost of 300. These are set after Wire, which never touches
        // numbers anyway.
        ArmorBtnVSComp armor = Wire(scripts.AddComponent<ArmorBtnVSComp>());
        armor.plusArmorRating = 50;
        armor.cost = 300;
        UnityAction buyKit;
        // Hot seat uses the two-player repair pack with playerNumber 1; PreMatchShopP2 sets 2 for
        // the other shop.
        if (hotSeat)
        {
            BuyRepairPackHS kit = Wire(scripts.AddComponent<BuyRepairPackHS>());
            kit.playerNumber = 1;
            buyKit = kit.BuyRepair;
        }
        else buyKit = Wire(scripts.AddComponent<BuyRepairPackVsPC>()).BuyRepair;
        BuyShieldGeneratorVsPC shield = Wire(scripts.AddComponent<BuyShieldGeneratorVsPC>());
        BuyFlaresVsPC flares = Wire(scripts.AddComponent<BuyFlaresVsPC>());
        BuyGuidesVsPC guides = Wire(scripts.AddComponent<BuyGuidesVsPC>());
        Under(ButtonTo("ArmorButton", armor.SelectArmor), shop.transform);
        Under(ButtonTo("RepairKitButton", buyKit), shop.transform);
        Under(ButtonTo("ShieldButton", shield.SelectShield), shop.transform);
        Under(ButtonTo("FlaresButton", flares.SelectFlare), shop.transform);
        Under(ButtonTo("GuidesButton", guides.SelectGuides), shop.transform);
        // These objects must exist by now, made by the Wire calls above from the scripts' field
        // names. Moving them under the panel makes them hide and lock with it.
        Into(shop, "purchase", "addBundle", "subtractBundle");
        return scripts;
    }

    /// <summary>Scene 2: a battle against the computer: the difficulty first, then the pre-match
    /// shop and its start button.</summary>
    public static void VsComputer()
    {
        // Against the computer, TurnControl has vsPC set, and player one's controls start shown.
        GameObject turnControl = Make("TurnControl");
        TurnControl turn = turnControl.AddComponent<TurnControl>();
        turn.vsPC = true;
        CanvasGroup controls = Panel("PlayerOneControls", true);
        turnControl.AddComponent<PlayerTurnControlScript>().playerOneControls = controls;
        Battlefield();
        Hud(false, controls);
        // Player two's health image and HP text are made bare, without Hud, because only player
        // one has controls here.
        Make("HealthPlayerTwo").AddComponent<Image>();
        Label("HPTextP2");
        // No panel is passed, so this picker sits at the top of the scene.
        InGameInventoryVSComp inventory = WeaponPicker(typeof(InGameInventoryVSComp), typeof(ButtonActiveScript));
        UnityAction[] setup = MatchButtons(typeof(AddOnBtnVsPC), typeof(HealthBtnVsPC));

        // The shop screen holds the difficulty panel, which opens the shop panel; the start button
        // closes the screen.
        CanvasGroup screen = Panel("ShopScreen", true);
        // The difficulty panel and its background start shown and the shop hidden. Each difficulty
        // button saves its choice and then TriPanelTransition opens the shop and closes both
        // difficulty panels.
        CanvasGroup difficultyPanel = Panel("DifficultyPanel", true, screen.transform);
        CanvasGroup shop = Panel("ShopPanel", false, screen.transform);
        GameObject shopScripts = PreMatchShop(shop, false);
        SetDifficultyScript difficulty = shopScripts.AddComponent<SetDifficultyScript>();
        TriPanelTransition toShop = difficultyPanel.gameObject.AddComponent<TriPanelTransition>();
        toShop.openPanel = shop;
        toShop.closePanel = difficultyPanel;
        toShop.closePanel2 = Panel("DifficultyBackground", true, screen.transform);
        Under(ButtonTo("EasyButton", difficulty.SavePlayerEasy, toShop.TransitionPanel), difficultyPanel.transform);
        Under(ButtonTo("MediumButton", difficulty.SavePlayerMedium, toShop.TransitionPanel), difficultyPanel.transform);
        Under(ButtonTo("HardButton", difficulty.SavePlayerHard, toShop.TransitionPanel), difficultyPanel.transform);

        LoadLevel level = shopScripts.AddComponent<LoadLevel>();
        // The player's tank and the computer's tank are both prefabs, with spawns at x -10 and x
        // +10.
        level.player = PlayerTank();
        level.enemy = EnemyTank();
        level.spawnOne = GameObject.Find("Player1Spawn");
        level.spawnTwo = Make("Player2Spawn");
        level.spawnTwo.transform.position = new Vector3(10, 0, 0);
        level.inv = inventory.gameObject;
        // The close action fades ShopScreen together with ShopBackground.
        TurnPanelClose close = shopScripts.AddComponent<TurnPanelClose>();
        close.closePanel = screen;
        close.nonPlayerClosePanel = Panel("ShopBackground", true);
        // The start button runs the level start, then the add-on and repair setups, then the
        // close, in the order ButtonTo adds them.
        Under(ButtonTo("StartButton", level.StartLevel, setup[0], setup[1], close.TransitionPanel), shop.transform);

        // The pause and game-over panels each get their own scene-load way back to the menu.
        PausePanel();
        GameOverPanel();
    }

    /// <summary>A tank look picker under the given panel: the gallery's colour buttons, the tank
    /// prefab it dresses (decal at child 2), which the side's start spawns, the player's icon and
    /// the shown tank, each icon with its decal as child 0; the gallery wakes once its inspector
    /// fields are set.</summary>
    static void LookPicker(System.Type galleryType, string icon, Transform panel, GameObject tank, string p = "")
    {
        // The player's icon is made first, directly under the panel.
        Icon(icon, panel);
        GameObject prefab = Make("ColourButton");
        prefab.AddComponent<Button>();
        Make("Colour", prefab.transform).AddComponent<Image>();
        Make("Decal", prefab.transform).AddComponent<Image>();
        // The holder is named after the gallery type, for example TankGallery or TankGalleryHS.
        GameObject holder = Make(galleryType.Name, panel);
        // Unity does not wake a component added to an inactive object until the object is
        // activated, so every field below is set by the time the gallery starts.
        holder.SetActive(false);
        dynamic gallery = holder.AddComponent(galleryType);
        gallery.buttonPrefab = Engine.AsPrefab(prefab);
        gallery.buttonContainer = Make("Colours" + p, panel).transform;
        gallery.player = tank;
        // showTank is a second icon, ShowTank or ShowTankP2, with its decal as child 0.
        gallery.showTank = Icon("ShowTank" + p, panel);
        holder.SetActive(true);
    }

    /// <summary>
    /// The decal is the icon's only child, named with Decal appended, as in Player-One-IconDecal.
    /// </summary>
    static Image Icon(string name, Transform parent)
    {
        Image icon = Make(name, parent).AddComponent<Image>();
        Make(name + "Decal", icon.transform).AddComponent<Image>();
        return icon;
    }

    /// <summary>Player two's hot-seat shop in the given panel, its buttons and texts named with
    /// P2.</summary>
    static void PreMatchShopP2(CanvasGroup shop)
    {
        // The script object is named ShopP2; HotSeat finds it under the panel by that name.
        GameObject scripts = Make("ShopP2", shop.transform);
        InGameWeaponGalleryP2 gallery = scripts.AddComponent<InGameWeaponGalleryP2>();
        gallery.buttonPrefab = ShopWeaponButton();
        gallery.buttonContainer = Make("ShopWeaponsP2", shop.transform).transform;
        // The P2 suffix makes Wire find or make P2 objects, so player two's money, price and name
        // texts stay separate from player one's.
        Wire(gallery, "P2");
        ArmorBtnHSP2 armor = Wire(scripts.AddComponent<ArmorBtnHSP2>(), "P2");
        armor.plusArmorRating = 50;
        armor.cost = 300;
        BuyRepairPackHS kit = Wire(scripts.AddComponent<BuyRepairPackHS>(), "P2");
        kit.playerNumber = 2;
        Under(ButtonTo("ArmorButtonP2", armor.SelectArmor), shop.transform);
        Under(ButtonTo("RepairKitButtonP2", kit.BuyRepair), shop.transform);
        // Player two's shield script is BuyShieldGeneratorP2MP, and this shop makes no flares
        // button.
        Under(ButtonTo("ShieldButtonP2", Wire(scripts.AddComponent<BuyShieldGeneratorP2MP>(), "P2").SelectShield), shop.transform);
        Under(ButtonTo("GuidesButtonP2", Wire(scripts.AddComponent<BuyGuidesHSP2>(), "P2").SelectGuides), shop.transform);
        Into(shop, "purchaseP2", "addBundleP2", "subtractBundleP2");
    }

    /// <summary>Scene 3: a hot-seat match. Player one shops and picks a look, starts; player two's
    /// shop (the red splash) fades in; player two starts; the blue splash opens the battle.</summary>
    public static void HotSeat()
    {
        TurnControl turn = Make("TurnControl").AddComponent<TurnControl>();
        // In hot seat, TurnControl is flagged hotSeat, and one turn script holds both players'
        // control panels.
        turn.hotSeat = true;
        PlayerTurnControlScript turns = turn.gameObject.AddComponent<PlayerTurnControlScript>();
        // Player one's controls start shown and player two's start hidden.
        turns.playerOneControls = Panel("PlayerOneControls", true);
        turns.playerTwoControls = Panel("PlayerTwoControls");
        Battlefield();
        // Battlefield gives only player one's control object and spawn, so player two's are added
        // here.
        Make("PlayerControlP2").AddComponent<PlayerControlP2>();
        Make("Player2Spawn").transform.position = new Vector3(10, 0, 0);
        Hud(false, turns.playerOneControls);
        Hud(true, turns.playerTwoControls);
        // Each picker sits under its own player's controls, so it can be used only while that
        // panel is interactable.
        InGameInventory one = WeaponPicker(typeof(InGameInventory), typeof(ButtonActiveScript), "", turns.playerOneControls);
        InGameInventoryP2 two = WeaponPicker(typeof(InGameInventoryP2), typeof(ButtonActiveScriptP2), "P2", turns.playerTwoControls);
        // Player one reuses the vs-computer add-on and health types; player two uses the hot-seat
        // P2 types and P2 names.
        UnityAction[] setupOne = MatchButtons(typeof(AddOnBtnVsPC), typeof(HealthBtnVsPC));
        UnityAction[] setupTwo = MatchButtons(typeof(AddOnBtnHSP2), typeof(HealthBtnHSP2), "P2");

        // Player one's shop starts shown. Player two's shop (RedSplash) and the fight splash
        // (BlueSplash) start hidden.
        CanvasGroup shop = Panel("ShopPanel", true);
        GameObject scripts = PreMatchShop(shop, true);
        HSLoadLevelP1 startOne = scripts.AddComponent<HSLoadLevelP1>();
        startOne.player = PlayerTank();
        // The look picker dresses the same tank prefab that player one's start later spawns.
        LookPicker(typeof(TankGallery), "Player-One-Icon", shop.transform, startOne.player);
        CanvasGroup shopTwo = Panel("RedSplash");
        PreMatchShopP2(shopTwo);
        // HSLoadLevelP2 joins the ShopP2 object under RedSplash, found by name.
        HSLoadLevelP2 startTwo = shopTwo.transform.Find("ShopP2").gameObject.AddComponent<HSLoadLevelP2>();
        startTwo.playerTwo = PlayerTank(true);
        LookPicker(typeof(TankGalleryHS), "Player-Two-Icon", shopTwo.transform, startTwo.playerTwo, "P2");
        CanvasGroup ready = Panel("BlueSplash");

        startOne.spawnOne = GameObject.Find("Player1Spawn");
        startOne.redSplashScreen = shopTwo;
        startOne.inv = one.gameObject;
        TurnPanelClose closeOne = scripts.AddComponent<TurnPanelClose>();
        closeOne.closePanel = shop;
        closeOne.nonPlayerClosePanel = Panel("ShopBackground", true);
        // Player one's start runs the level start, then the setups, then closeOne, which fades the
        // shop and ShopBackground.
        Under(ButtonTo("StartButton", startOne.StartLevel, setupOne[0], setupOne[1], closeOne.TransitionPanel), shop.transform);
        startTwo.spawnTwo = GameObject.Find("Player2Spawn");
        startTwo.blueSplashScreen = ready;
        startTwo.inv = two.gameObject;
        // Player two's start button has no close action. The Fight button's closeTwo later fades
        // BlueSplash together with RedSplash.
        Under(ButtonTo("StartButtonP2", startTwo.StartLevel, setupTwo[0], setupTwo[1]), shopTwo.transform);
        TurnPanelClose closeTwo = ready.gameObject.AddComponent<TurnPanelClose>();
        closeTwo.closePanel = ready;
        closeTwo.nonPlayerClosePanel = shopTwo;
        Under(ButtonTo("FightButton", closeTwo.TransitionPanel), ready.transform);

        PausePanel();
        GameOverPanel();
    }

    /// <summary>Scenes 4 and 41-45: an online map. Both players' HUDs and pickers, the online turn
    /// controller, this side's start screens with the look picker each side uses, the opponent's
    /// tanks and loaders, and the online panels.</summary>
    public static void OnlineMap()
    {
        // The online TurnControl gets no mode flag here.
        TurnControl turn = Make("TurnControl").AddComponent<TurnControl>();
        Battlefield();
        Make("PlayerControlP2").AddComponent<PlayerControlP2>();
        Make("Player2Spawn").transform.position = new Vector3(10, 0, 0);
        // The online control panels start hidden and have lower-case names, unlike
        // PlayerOneControls in the other scenes.
        Hud(false, Panel("playerOneControls"));
        Hud(true, Panel("playerTwoControls"));
        // Both pickers sit at the top of the scene, not under the control panels.
        InGameInventory one = WeaponPicker(typeof(InGameInventory), typeof(ButtonActiveScript));
        InGameInventoryP2 two = WeaponPicker(typeof(InGameInventoryP2), typeof(ButtonActiveScriptP2), "P2");
        UnityAction[] setupOne = MatchButtons(typeof(AddOnBtnVsPC), typeof(HealthBtnVsPC));
        UnityAction[] setupTwo = MatchButtons(typeof(AddOnBtnHSP2), typeof(HealthBtnHSP2), "P2");
        // These are made before Wire(online) below, so any unset field of the online controller
        // with one of these names is linked to them instead of getting a new object.
        foreach (string panel in new[] { "ConnectionLost", "MessagePanel", "ErrorPanelGeneric" }) Panel(panel);
        foreach (string text in new[] { "CLMessageText", "MessageText", "ErrorText", "timerText" }) Label(text);
        CanvasGroup startOneScreen = Panel("playerOneStartScreen"), startTwoScreen = Panel("playerTwoStartScreen");
        GameObject opponents = Make("opponentControl");
        // The local start scripts for both sides sit on opponentControl, each with a local tank
        // prefab.
        MPLoadLevelP1 startOne = opponents.AddComponent<MPLoadLevelP1>();
        startOne.player = PlayerTank();
        MPLoadLevelP2 startTwo = opponents.AddComponent<MPLoadLevelP2>();
        startTwo.player = PlayerTank(true);
        LookPicker(typeof(TankGallery), "Player-One-Icon", startOneScreen.transform, startOne.player);
        LookPicker(typeof(TankGalleryHS), "Player-Two-Icon", startTwoScreen.transform, startTwo.player, "P2");
        // Each side's pre-match shop, which the online controller shows with its start screen.
        CanvasGroup consumeOne = Panel("playerOneConsume"), consumeTwo = Panel("playerTwoConsume");
        // Player one's consume panel uses the hot-seat shop, with the two-player repair pack for
        // player 1.
        PreMatchShop(consumeOne, true);
        PreMatchShopP2(consumeTwo);

        // The opponent loaders get remote tank prefabs and share one OpponentIcon image.
        LoadLevelP1MPOpponent blue = opponents.AddComponent<LoadLevelP1MPOpponent>();
        blue.player = PlayerTank(false, true);
        blue.spawnOne = GameObject.Find("Player1Spawn");
        blue.sprite = Make("OpponentIcon").AddComponent<Image>();
        LoadLevelP2MPOpponent red = opponents.AddComponent<LoadLevelP2MPOpponent>();
        red.playerTwo = PlayerTank(true, true);
        red.spawnTwo = GameObject.Find("Player2Spawn");
        red.sprite = blue.sprite;
        PlayerTurnControlScriptMP online = turn.gameObject.AddComponent<PlayerTurnControlScriptMP>();
        // The four fields set by hand point at HUD objects Hud made; Wire then fills the
        // controller's remaining unset fields.
        online.p1power = GameObject.Find("PowerSlider").GetComponent<Slider>();
        online.p2power = GameObject.Find("PowerSliderP2").GetComponent<Slider>();
        online.weaponAmountP1 = GameObject.Find("WeaponAmount").GetComponent<Text>();
        online.weaponAmountP2 = GameObject.Find("WeaponAmountP2").GetComponent<Text>();
        Wire(online);

        startOne.spawnOne = blue.spawnOne;
        startOne.inv = one.gameObject;
        startTwo.spawnTwo = red.spawnTwo;
        startTwo.inv = two.gameObject;
        // Each start button ends by fading its start screen together with that side's consume
        // panel.
        Under(ButtonTo("StartButton", startOne.StartLevel, setupOne[0], setupOne[1], CloseDialog(startOneScreen, consumeOne)), startOneScreen.transform);
        Under(ButtonTo("StartButtonP2", startTwo.StartLevel, setupTwo[0], setupTwo[1], CloseDialog(startTwoScreen, consumeTwo)), startTwoScreen.transform);
        // ExitGame serves the exit button and, online, also the pause and game-over ways back, in
        // place of a scene load.
        ExitMpGame exit = opponents.AddComponent<ExitMpGame>();
        ButtonTo("ExitButton", exit.ExitGame);
        DeBugMP debug = opponents.AddComponent<DeBugMP>();
        debug.debugPanel = Panel("DebugPanel");
        ButtonTo("DebugButton", debug.TogglePanel);
        PausePanel(exit.ExitGame);
        GameOverPanel(exit.ExitGame);
    }

    /// <summary>
    /// A layout container with a RectTransform of the given size and a grid layout, under the
    /// parent.
    /// </summary>
    static Transform Grid(string name, Transform parent, Vector2 size)
    {
        GameObject grid = Make(name, parent);
        grid.AddComponent<RectTransform>().sizeDelta = size;
        grid.AddComponent<GridLayoutGroup>();
        return grid.transform;
    }

    /// <summary>Scene 1: the garage. Three tabs: the tank designer with the decal shop, the colour
    /// pickers of both players, and the weapon catalogue; a way back to the menu.</summary>
    public static void Garage()
    {
        // The garage has no battlefield; it has only both players' control objects and a way back
        // to scene 0.
        Make("PlayerControl").AddComponent<PlayerControl>();
        Make("PlayerControlP2").AddComponent<PlayerControlP2>();
        LoadSceneOnClick loader = Make("Loader").AddComponent<LoadSceneOnClick>();
        ButtonTo("BackButton", () => loader.LoadByIndex(0));
        // The designer tab starts shown; the colour and weapon tabs start hidden.
        CanvasGroup[] tabs = { Panel("DesignerPanel", true), Panel("ColourPanel"), Panel("WeaponPanel") };
        // Each tab opens its own panel and closes the other two. For i = 1, ColourPanel opens
        // while WeaponPanel ((1+1)%3 = 2) and DesignerPanel ((1+2)%3 = 0) close. The tab buttons
        // are named by replacing Panel with Tab, as in ColourTab.
        for (int i = 0; i < 3; i++)
        {
            TriPanelTransition tab = tabs[i].gameObject.AddComponent<TriPanelTransition>();
            tab.openPanel = tabs[i];
            tab.closePanel = tabs[(i + 1) % 3];
            tab.closePanel2 = tabs[(i + 2) % 3];
            ButtonTo(tabs[i].name.Replace("Panel", "Tab"), tab.TransitionPanel);
        }

        Transform designer = tabs[0].transform;
        // Save and reset point at the same shown tank and decal images, so a reset works on what
        // the save would store.
        SaveTankBuild save = Make("SaveTankBuild", designer).AddComponent<SaveTankBuild>();
        save.tank = Make("ShownTank", designer).AddComponent<Image>();
        save.decal = Make("ShownDecal", save.tank.transform).AddComponent<Image>();
        ResetTankBuild reset = save.gameObject.AddComponent<ResetTankBuild>();
        reset.tank = save.tank;
        reset.decal = save.decal;
        Under(ButtonTo("SaveButton", save.SaveTank), designer);
        Under(ButtonTo("ResetButton", reset.ResetTank), designer);
        // A decal button: preview, frame, lock and cost icons, then the price.
        GameObject decalButton = Make("DecalButton");
        decalButton.AddComponent<Button>();
        foreach (string part in new[] { "Preview", "Frame", "Lock", "CostIcon" }) Make(part, decalButton.transform).AddComponent<Image>();
        Label("Price", "", decalButton.transform);
        DecalGallery decals = save.gameObject.AddComponent<DecalGallery>();
        decals.buttonPrefab = Engine.AsPrefab(decalButton);
        decals.buttonContainer = Grid("Decals", designer, new Vector2(600, 120));
        // The decal grid has one row.
        decals.buttonContainer.gameObject.AddComponent<GridLayoutSizeHeight>().rows = 1;
        decals.decal = save.decal;
        decals.locked = new Sprite { name = "locked" };
        decals.unlocked = new Sprite { name = "unlocked" };
        decals.goldIcon = new Sprite { name = "gold" };
        // The purchase and error panels start hidden under the designer. Each close or cancel
        // button fades its own panel alone.
        decals.actualPurchaseBtns = Panel("PurchasePanel", false, designer);
        decals.purchaseBtn = Under(ButtonTo("BuyDecalButton"), decals.actualPurchaseBtns.transform);
        decals.errorPanel = Panel("ErrorPanel", false, designer);
        decals.errorText = Label("ErrorText", "", decals.errorPanel.transform);
        Under(ButtonTo("ErrorCloseButton", CloseDialog(decals.errorPanel, decals.errorPanel)), decals.errorPanel.transform);
        Under(ButtonTo("CancelPurchaseButton", CloseDialog(decals.actualPurchaseBtns, decals.actualPurchaseBtns)), decals.actualPurchaseBtns.transform);
        decals.goldText = Label("ShopGold", "", designer);
        decals.goldText2 = Label("ShopGold2", "", designer);

        Transform colours = tabs[1].transform;
        ChooseTankColor one = Make("ChooseTankColor", colours).AddComponent<ChooseTankColor>();
        ChooseTankColorP2 two = Make("ChooseTankColorP2", colours).AddComponent<ChooseTankColorP2>();
        // Ten colours, each with a check panel and a button for each player. For Red: RedCheck,
        // RedCheckP2, RedButton calling SavePlayerColorRed on ChooseTankColor, and RedButtonP2
        // calling the same-named method on ChooseTankColorP2. Handler throws if either script
        // lacks that method.
        foreach (string colour in new[] { "Black", "Red", "Green", "Blue", "Yellow", "Grey", "White", "Purple", "Orange", "Pink" })
        {
            Panel(colour + "Check", false, colours).gameObject.AddComponent<Image>();
            Panel(colour + "CheckP2", false, colours).gameObject.AddComponent<Image>();
            Under(ButtonTo(colour + "Button", Handler(one, "SavePlayerColor" + colour)), colours);
            Under(ButtonTo(colour + "ButtonP2", Handler(two, "SavePlayerColor" + colour)), colours);
        }

        Transform catalogue = tabs[2].transform;
        GameObject weaponButton = Make("WeaponButton");
        weaponButton.AddComponent<Button>();
        weaponButton.AddComponent<WeaponItemDisplay>().btnSprite = Make("Icon", weaponButton.transform).AddComponent<Image>();
        WeaponGallery weapons = Make("WeaponGallery", catalogue).AddComponent<WeaponGallery>();
        weapons.buttonPrefab = Engine.AsPrefab(weaponButton);
        weapons.buttonContainer = Grid("Weapons", catalogue, new Vector2(700, 300));
        // The weapon catalogue grid has seven columns.
        weapons.buttonContainer.gameObject.AddComponent<GridLayoutSizeWidth>().columns = 7;
        weapons.weaponName = Label("WeaponName", "", catalogue);
        weapons.description = Label("WeaponDescription", "", catalogue);
        weapons.sprite = Make("WeaponSprite", catalogue).AddComponent<Image>();
        weapons.weight = Make("WeightBar", catalogue).AddComponent<Image>();
        weapons.damage = Make("DamageBar", catalogue).AddComponent<Image>();
        // The garage gets its own pause panel with a scene-load way back, besides BackButton.
        PausePanel();
    }

    /// <summary>Scene 5: the campaign shop: weapon bundles, armour, reload, repair kits and the
    /// add-ons with their equip button, paid from the saved wealth; a way back to the map.</summary>
    public static void CampaignShop()
    {
        // The shop's way back loads the level map, scene 6.
        LoadSceneOnClick loader = Make("Loader").AddComponent<LoadSceneOnClick>();
        ButtonTo("MapButton", () => loader.LoadByIndex(LevelMapScene));
        GameObject shop = Make("CampaignShop");
        CampaignWeaponGallery gallery = shop.AddComponent<CampaignWeaponGallery>();
        gallery.buttonPrefab = ShopWeaponButton();
        gallery.buttonContainer = Make("ShopWeapons").transform;
        // Wire on the gallery and on each shop script finds or makes the objects their fields
        // name; ShopFields maps the money, price, name and picture fields onto capitol, cost,
        // upgradeName and upgradeImage. The capitol Text looked up at the end must have been made
        // by one of these calls.
        Wire(gallery);
        ArmorBtn armor = Wire(shop.AddComponent<ArmorBtn>());
        armor.plusArmorRating = 50;
        // Armour gives +50 rating for a cost of 300, set after Wire.
        armor.cost = 300;
        shop.AddComponent<ArmorStart>().armorLevel = armor.armorLevel;
        ButtonTo("ArmorButton", armor.SelectArmor);
        ButtonTo("ReloadButton", Wire(shop.AddComponent<UpgradeReload>()).SelectReload);
        ButtonTo("RepairKitButton", Wire(shop.AddComponent<BuyRepairPack>()).BuyRepair);
        ButtonTo("ShieldButton", Wire(shop.AddComponent<BuyShieldGenerator>()).SelectShield);
        ButtonTo("FlaresButton", Wire(shop.AddComponent<BuyFlares>()).SelectFlare);
        ButtonTo("GuidesButton", Wire(shop.AddComponent<BuyGuides>()).SelectGuides);
        ButtonTo("HasteButton", Wire(shop.AddComponent<BuyHaste>()).SelectHaste);
        // Each buy button calls the select or buy method of a script that was just wired.
        ButtonTo("StealthButton", Wire(shop.AddComponent<BuyStealth>()).SelectStealth);
        // The shop's money, shown as it opens.
        shop.AddComponent<LevelSelectCurrentTotal>().currentTotal = GameObject.Find("capitol").GetComponent<Text>();
    }

    /// <summary>Scene 6: the campaign map: the world and level buttons with their progress, the
    /// level-select panel showing the build, the open level's button loading it, and the way to
    /// the shop and the menu.</summary>
    public static void LevelMap()
    {
        // The map's loader serves the level, shop and menu buttons.
        LoadSceneOnClick loader = Make("Loader").AddComponent<LoadSceneOnClick>();
        // The World1 button has no click action. Its WorldCheck gets id 1 and a status image
        // before Wire fills the rest.
        WorldCheck world = ButtonTo("World1").gameObject.AddComponent<WorldCheck>();
        world.worldID = 1;
        world.status = Make("World1Status").AddComponent<Image>();
        Wire(world);
        // The Level1 button loads the campaign level, build index 7, and its LevelCheck is given
        // id 1 and a status image.
        LevelCheck level = ButtonTo("Level1", () => loader.LoadByIndex(CampaignLevelScene)).gameObject.AddComponent<LevelCheck>();
        level.levelID = 1;
        level.status = Make("Level1Status").AddComponent<Image>();
        Wire(level);
        // LevelSelectPanel starts shown. Its four scripts are wired without a suffix, so fields
        // with the same name share one object.
        GameObject select = Panel("LevelSelectPanel", true).gameObject;
        Wire(select.AddComponent<LevelSelectCurrentPlayerHp>());
        Wire(select.AddComponent<LevelSelectCurrentTotal>());
        Wire(select.AddComponent<LevelSelectReloadTime>());
        Wire(select.AddComponent<LevelSelectAddon>());
        ButtonTo("ShopButton", () => loader.LoadByIndex(CampaignShopScene));
        ButtonTo("MenuButton", () => loader.LoadByIndex(0));
    }

    /// <summary>A campaign enemy on the Player layer with the given script, its inspector fields
    /// set: emitters and barrels are its children (a barrel aims with EnemyBarrelC), shells the
    /// basic shell, reload 2 s, power factor 10 (the basic shell's mass), range 30.</summary>
    public static T CampaignEnemy<T>(Vector3 at) where T : MonoBehaviour
    {
        // The enemy is named after its script type, for example GunPodCampaignAI. It stays
        // inactive while components and fields are added, so the script wakes only at
        // SetActive(true) with everything set.
        GameObject enemy = Make(typeof(T).Name);
        enemy.SetActive(false);
        enemy.tag = "Enemy";
        enemy.layer = LayerMask.NameToLayer("Player");
        enemy.transform.position = at;
        enemy.AddComponent<Rigidbody2D>().mass = 10;
        enemy.AddComponent<Collider2D>().size = new Vector2(2, 2);
        enemy.AddComponent<SpriteRenderer>();
        T script = enemy.AddComponent<T>();
        // Fields are matched by type first and then by name. A GameObject field named shell gets
        // the basic shell, and every other GameObject field gets its own child part. A field named
        // shootTime, max, min or range is given a boxed float, so it must be a float field.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(GameObject) && f.Name == "shell") f.SetValue(script, Prefab("Prefab/Weapons/01-Basic Shell"));
            else if (f.FieldType == typeof(GameObject))
            {
                GameObject part = Part(f.Name, enemy.transform, -1.5f, 0.5f);
                // This sets the world rotation, 150 degrees, the same for every part made here,
                // and all parts sit 1.5 left and 0.5 up.
                part.transform.rotation = Quaternion.Euler(0, 0, 150);
                f.SetValue(script, part);
            }
            else if (f.FieldType == typeof(Image)) f.SetValue(script, Make(f.Name, enemy.transform).AddComponent<Image>());
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, enemy.AddComponent<AudioSource>());
            else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(script, enemy.AddComponent<ParticleSystem>());
            else if (f.Name == "shootTime") f.SetValue(script, 2f);
            else if (f.Name == "max" || f.Name == "min") f.SetValue(script, 10f);
            else if (f.Name == "range") f.SetValue(script, 30f);
        }
        // The barrel part was made in the loop above as a GameObject field. LavaEnemyAI is left
        // without EnemyBarrelC, and a barrel field of another type would fail the cast.
        FieldInfo barrel = typeof(T).GetField("barrel");
        if (barrel != null && typeof(T) != typeof(LavaEnemyAI))
        {
            // EnemyBarrelC sits on the barrel part and turns that part itself. Its sights are at
            // (-2, 2) and (-6, 4) relative to the enemy.
            EnemyBarrelC aim = ((GameObject)barrel.GetValue(script)).AddComponent<EnemyBarrelC>();
            aim.barrel = aim.gameObject;
            aim.sightStart = Part("SightStart", enemy.transform, -2, 2);
            aim.sightEnd = Part("SightEnd", enemy.transform, -6, 4);
        }
        enemy.SetActive(true);
        return script;
    }

    /// <summary>A campaign enemy's health: its overhead bar, explosion, wreck, coins, score and the
    /// loot it may drop.</summary>
    static HealthEnemyScript EnemyHealth(Component enemy, float hp, int coins, int score, GameObject loot)
    {
        // hp and maxHealth start equal. explosion and tankExplosion share one prefab, and each
        // call makes a fresh wreck.
        HealthEnemyScript health = enemy.gameObject.AddComponent<HealthEnemyScript>();
        health.hp = health.maxHealth = hp;
        health.coins = coins;
        health.score = score;
        health.overHeadBar = Make("HealthBar", enemy.transform).AddComponent<Image>();
        health.explosion = health.tankExplosion = Prefab("Prefab/Explosions/TankExplosion");
        health.player = Engine.AsPrefab(Make("EnemyWreck"));
        // loot may be null; the tutorial passes null.
        health.loot = loot;
        return health;
    }

    /// <summary>Scene 7: campaign level 1 of world 1. The player's tank in place in the saved look,
    /// with the inventory, add-on, repair and reload controls; a gun pod, and a tank whose death
    /// wins the level; a mine and a health crate; the level's stats, its end and death panels with
    /// the rewarded ad and the ways back to the map.</summary>
    public static void CampaignLevel()
    {
        // The campaign TurnControl is flagged campaign, and player one's controls start shown.
        TurnControl turn = Make("TurnControl").AddComponent<TurnControl>();
        turn.campaign = true;
        CanvasGroup controls = Panel("PlayerOneControls", true);
        turn.gameObject.AddComponent<PlayerTurnControlScriptC>();
        Battlefield();
        Hud(false, controls);
        // Unlike the other battle scenes, the player's tank is instantiated into the scene at x
        // -10. The default PlayerTank call gives the local player-one tank, which has the
        // HealthScript read next.
        GameObject tank = Object.Instantiate(PlayerTank(), new Vector3(-10, 0, 0), Quaternion.identity);
        CanvasGroup death = Panel("DeathScreen");
        tank.GetComponent<HealthScript>().deathScreen = death.gameObject;
        // LevelStart gets the placed tank and its own ShowTank icon at the top of the scene.
        LevelStart start = Make("LevelStart").AddComponent<LevelStart>();
        start.player = tank;
        start.showTank = Icon("ShowTank", null);
        Wire(Make("AddOnStart").AddComponent<AddOnStart>());
        CanvasGroup picker = Panel("InventoryPanel");
        // The picker lives in a hidden InventoryPanel.
        InGameInventoryCampaign inventory = WeaponPicker(typeof(InGameInventoryCampaign), typeof(ButtonActiveScript), "", picker);
        inventory.tank = tank;
        // Filled once as the level opens; the button only opens it, setting the panel's alpha and
        // input as a button's OnClick list can.
        inventory.Invoke("SetupInventory", 0);
        // The button sets the same three values Panel sets for a shown panel: alpha 1,
        // interactable and blocksRaycasts.
        Under(ButtonTo("InventoryButton", () => { picker.alpha = 1; picker.interactable = picker.blocksRaycasts = true; }), controls.transform);

        AddOnBtn addOn = Under(ButtonTo("AddOnButton"), controls.transform).gameObject.AddComponent<AddOnBtn>();
        addOn.gameObject.AddComponent<Image>();
        addOn.playerTurnControl = turn.gameObject;
        // Both parts are found by path in the placed tank under player one's names, without P2.
        addOn.flareEmitter = tank.transform.Find("FlareLaunch").gameObject;
        addOn.bulletEmitter = tank.transform.Find("BarrelPivot").Find("Barrel").Find("Gun").gameObject;
        addOn.flare = Prefab("Prefab/Warheads/Flare");
        addOn.laserGuide = Prefab("Prefab/Warheads/LaserGuide");
        // Wire runs after the hand-set fields, so it fills only what is left.
        Wire(addOn);
        HealthBtn repair = Wire(Under(ButtonTo("RepairButton"), controls.transform).gameObject.AddComponent<HealthBtn>());
        repair.gameObject.AddComponent<Image>();
        // The repair button's click runs UseRepairKit.
        repair.GetComponent<Button>().onClick.AddListener(repair.UseRepairKit);

        // The crate object made here is also the loot given to both enemies. A copy of its prefab
        // is placed at x -14 through Instantiate.
        GameObject crate = Make("HealthCrate");
        crate.AddComponent<SpriteRenderer>();
        HealthCrate heal = crate.AddComponent<HealthCrate>();
        heal.healthExplosion = Prefab("Prefab/Explosions/TankExplosion");
        heal.healAmount = 50;
        Object.Instantiate(Engine.AsPrefab(crate), new Vector3(-14, 0, 0), Quaternion.identity);
        // The mine is placed at x -6, between the player's spawn (-10) and the enemies.
        MineScript mine = Make("Mine").AddComponent<MineScript>();
        mine.mineExplosion = Prefab("Prefab/Explosions/TankExplosion");
        mine.transform.position = new Vector3(-6, 0, 0);
        // CampaignEnemy sets shootTime 2 and min 10, then these overrides apply: the pod fires
        // every 6, and the boss every 4 with min 9.5.
        GunPodCampaignAI pod = CampaignEnemy<GunPodCampaignAI>(new Vector3(14, 0, 0));
        pod.shootTime = 6;
        // Pod: 40 hp, 40 coins, 10 score. Boss (below): 60 hp, 100 coins, 20 score, flagged boss.
        EnemyHealth(pod, 40, 40, 10, crate);
        EnemyCampaignAI boss = CampaignEnemy<EnemyCampaignAI>(new Vector3(10, 0, 0));
        boss.min = 9.5f;
        boss.shootTime = 4;
        EnemyHealth(boss, 60, 100, 20, crate).boss = true;

        GameObject end = Make("LevelEnd");
        // Wire fills the unset UI fields of LevelStats before the tank is assigned.
        LevelStats stats = Wire(end.AddComponent<LevelStats>());
        stats.player = tank;
        CanvasGroup complete = Panel("LevelComplete");
        end.AddComponent<LevelEnd>().levelComplete = complete.gameObject;
        Wire(end.AddComponent<DeathStats>());
        DoubleEarnings ad = end.AddComponent<DoubleEarnings>();
        ad.reward = Under(ButtonTo("DoubleButton", ad.ShowRewardedVideo), complete.transform).gameObject;
        // stats.total is read after Wire, so ad.total gets whatever Wire left in that field.
        ad.total = stats.total;
        LevelEndCheck levelEnd = end.AddComponent<LevelEndCheck>();
        levelEnd.levelID = 1;
        levelEnd.nextLevel = 2;
        WorldEndCheck worldEnd = end.AddComponent<WorldEndCheck>();
        worldEnd.WorldID = 1;
        worldEnd.nextWorld = 2;
        LoadSceneOnClick loader = end.AddComponent<LoadSceneOnClick>();
        // Continue stores the level status, then the world status, then loads the map, in listener
        // order.
        Under(ButtonTo("ContinueButton", levelEnd.SetLevelStatus, worldEnd.SetWorldStatus, () => loader.LoadByIndex(LevelMapScene)), complete.transform);
        // The death screen's only button loads the level map.
        Under(ButtonTo("MapButton", () => loader.LoadByIndex(LevelMapScene)), death.transform);
        PausePanel();
    }

    /// <summary>Scene 8: the tutorial: the player's tank and controls, the tutorial's weapon picker,
    /// two targets that appear in turn at the spawn point, and the dialogs that lead from one step
    /// to the next and back to the menu.</summary>
    public static void Tutorial()
    {
        // The tutorial's TurnControl gets no mode flag, and the controls panel starts shown.
        Make("TurnControl").AddComponent<TurnControl>();
        CanvasGroup controls = Panel("PlayerOneControls", true);
        Battlefield();
        Hud(false, controls);
        // The player's tank is placed at x -10 as in the campaign level. The picker goes under the
        // controls.
        Object.Instantiate(PlayerTank(), new Vector3(-10, 0, 0), Quaternion.identity);
        Component picker = WeaponPicker(typeof(InGameInventoryVSComp), typeof(ButtonActiveScript), "", controls);

        // A plain Enemy body, which Flight leaves where it is.
        GameObject target = Body("TutorialEnemy", "Enemy", new Vector2(2, 2));
        // Priced like any enemy; being tutorial targets is what keeps them from paying.
        EnemyHealth(target.transform, 20, 40, 5, null).tutorial = true;
        // The copy is made after EnemyHealth, so it carries the same health values and the
        // tutorial flag.
        GameObject target2 = Object.Instantiate(target);
        target2.name = "TutorialEnemy2";
        TutorialControl tutorial = Make("Tutorial").AddComponent<TutorialControl>();
        tutorial.inv = picker.gameObject;
        tutorial.spawn = Make("TutorialSpawn");
        tutorial.spawn.transform.position = new Vector3(10, 0, 0);
        // Both targets are given to the tutorial as prefabs, with the spawn at x 10.
        tutorial.enemyCannon = Engine.AsPrefab(target);
        tutorial.enemyCannon2 = Engine.AsPrefab(target2);
        tutorial.playerPanel = controls;
        // FireButton was made by Hud. The tutorial's handler is added to the fire button's click.
        GameObject.Find("FireButton").GetComponent<Button>().onClick.AddListener(tutorial.FireButton);
        // StepOne starts shown with TutorialBackdrop, while the step two and step four dialogs
        // start hidden.
        CanvasGroup stepOne = Panel("StepOne", true);
        tutorial.stepTwoDialog = Panel("StepTwo");
        tutorial.stepFourDialog = Panel("StepFour");
        // The first button runs StepOne and then fades StepOne with the backdrop. The next button
        // runs StepThree and fades the step two dialog together with StepOne.
        Under(ButtonTo("StepOneButton", tutorial.StepOne, CloseDialog(stepOne, Panel("TutorialBackdrop", true))), stepOne.transform);
        Under(ButtonTo("StepThreeButton", tutorial.StepThree, CloseDialog(tutorial.stepTwoDialog, stepOne)), tutorial.stepTwoDialog.transform);
        LoadSceneOnClick loader = tutorial.gameObject.AddComponent<LoadSceneOnClick>();
        // The last dialog's button loads scene 0.
        Under(ButtonTo("FinishButton", () => loader.LoadByIndex(0)), tutorial.stepFourDialog.transform);
        PausePanel();
    }

    /// <summary>A dialog's close button action: it fades the dialog and the given panel out.</summary>
    static UnityAction CloseDialog(CanvasGroup dialog, CanvasGroup with)
    {
        // Each call adds another TurnPanelClose to the dialog's object, so a dialog closed by two
        // buttons carries two. The returned action is TransitionPanel of the instance added here,
        // which fades the dialog and its companion.
        TurnPanelClose close = dialog.gameObject.AddComponent<TurnPanelClose>();
        close.closePanel = dialog;
        close.nonPlayerClosePanel = with;
        return close.TransitionPanel;
    }
}
