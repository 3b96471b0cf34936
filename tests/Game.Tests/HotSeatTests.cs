// Issue 8: a hot-seat match of two players on one device, from player two's shop to the winner.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HotSeatTests : MatchTest
{
    const int HotSeatScene = 3;

    /// <summary>The hot-seat battle scene: both players' HUDs, pickers and start buttons, player
    /// two's shop, add-on and repair buttons.</summary>
    static void HotSeat()
    {
        TurnControl turn = Scenes.Make("TurnControl").AddComponent<TurnControl>();
        turn.hotSeat = true;
        PlayerTurnControlScript turns = turn.gameObject.AddComponent<PlayerTurnControlScript>();
        turns.playerOneControls = Scenes.Panel("PlayerOneControls", true);
        turns.playerTwoControls = Scenes.Panel("PlayerTwoControls");
        Scenes.Battlefield();
        Scenes.Make("PlayerControlP2").AddComponent<PlayerControlP2>();
        Scenes.Make("Player2Spawn").transform.position = new Vector3(10, 0, 0);
        Scenes.Hud(false, turns.playerOneControls);
        Scenes.Hud(true, turns.playerTwoControls);
        InGameInventory one = Scenes.WeaponPicker(typeof(InGameInventory), typeof(ButtonActiveScript));
        InGameInventoryP2 two = Scenes.WeaponPicker(typeof(InGameInventoryP2), typeof(ButtonActiveScriptP2), "P2");

        AddOnBtnHSP2 addOn = Scenes.Wire(Scenes.ButtonTo("AddOnButtonP2").gameObject.AddComponent<AddOnBtnHSP2>());
        addOn.gameObject.AddComponent<Image>();
        addOn.flare = Resources.Load<GameObject>("Prefab/Warheads/Flare");
        addOn.laserGuide = Resources.Load<GameObject>("Prefab/Warheads/LaserGuide");
        HealthBtnHSP2 repair = Scenes.Wire(Scenes.ButtonTo("RepairButtonP2").gameObject.AddComponent<HealthBtnHSP2>());
        repair.gameObject.AddComponent<Image>();
        repair.GetComponent<Button>().onClick.AddListener(repair.UseRepairKit);

        GameObject shop = Scenes.Make("ShopP2");
        GameObject shopButton = Scenes.Make("ShopWeaponButton");
        shopButton.AddComponent<Button>();
        shopButton.AddComponent<InGameItemDisplay>();
        Scenes.Make("Icon", shopButton.transform).AddComponent<Image>();
        InGameWeaponGalleryP2 gallery = shop.AddComponent<InGameWeaponGalleryP2>();
        gallery.buttonPrefab = Engine.AsPrefab(shopButton);
        gallery.buttonContainer = Scenes.Make("ShopWeapons").transform;
        Scenes.Wire(gallery);
        ArmorBtnHSP2 armor = Scenes.Wire(shop.AddComponent<ArmorBtnHSP2>());
        armor.plusArmorRating = 50;
        armor.cost = 300;
        Scenes.Wire(shop.AddComponent<BuyGuidesHSP2>());
        Scenes.Wire(shop.AddComponent<BuyShieldGeneratorP2MP>());
        Scenes.Wire(shop.AddComponent<BuyRepairPackHS>()).playerNumber = 2;

        HSLoadLevelP1 startOne = shop.AddComponent<HSLoadLevelP1>();
        startOne.player = Scenes.PlayerTank();
        startOne.spawnOne = GameObject.Find("Player1Spawn");
        startOne.redSplashScreen = Scenes.Panel("RedSplash");
        startOne.inv = one.gameObject;
        HSLoadLevelP2 startTwo = shop.AddComponent<HSLoadLevelP2>();
        startTwo.playerTwo = Scenes.PlayerTank(true);
        startTwo.spawnTwo = GameObject.Find("Player2Spawn");
        startTwo.blueSplashScreen = Scenes.Panel("BlueSplash");
        startTwo.inv = two.gameObject;
        Scenes.ButtonTo("StartButton", startOne.StartLevel);
        Scenes.ButtonTo("StartButtonP2", startTwo.StartLevel, addOn.AddOnBtnSetup, repair.SetupHealthBtn);
        Scenes.GameOverPanel();
    }

    GameObject two;

    public HotSeatTests() { Engine.RegisterScene(HotSeatScene, "HotSeat", HotSeat); }

    void Start()
    {
        Load(0);
        Load(HotSeatScene);
    }

    void Play()
    {
        Click("StartButton");
        Click("StartButtonP2");
        Engine.Run(1.2f);
        player = GameObject.FindWithTag("Player One");
        two = GameObject.FindWithTag("Player Two");
    }

    [Fact]
    public void PlayerTwoShopsWithTheirOwnMoney()
    {
        Start();
        PlayerControlP2 pc = PlayerControlP2.Instance;
        Click("Weapon Button0");
        Click("addBundle");
        Assert.Equal(5, pc.weaponP2["02-Advanced-Shell"]);
        pc.weaponP2["02-Advanced-Shell"] = 4;
        Click("subtractBundle");
        Assert.Equal(4, pc.weaponP2["02-Advanced-Shell"]);
        GameObject.Find("ShopP2").GetComponent<ArmorBtnHSP2>().SelectArmor();
        Click("purchase");
        GameObject.Find("ShopP2").GetComponent<BuyRepairPackHS>().BuyRepair();
        Click("purchase");
        GameObject.Find("ShopP2").GetComponent<BuyGuidesHSP2>().SelectGuides();
        Click("purchase");
        Assert.Equal(new[] { 250, 1, 3 }, new[] { (int)pc.playerTwoHealth, pc.healthCrateInv, pc.addon });
        Assert.Equal(1000 - 100 - 300 - 100 - 175, pc.currentAmount);
        Assert.Equal(1000, PlayerControl.Instance.currentAmount);
        GameObject.Find("ShopP2").GetComponent<BuyShieldGeneratorP2MP>().SelectShield();
        Click("purchase");
        Assert.Equal(3, pc.addon);
    }

    [Fact]
    public void PlayerTwoChoosesTheirLook()
    {
        Start();
        GameObject tank = Scenes.Make("ShownP2");
        tank.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 3; i++) Scenes.Make("Part" + i, tank.transform).AddComponent<SpriteRenderer>();
        Image icon = Scenes.Make("Player-Two-Icon").AddComponent<Image>();
        Scenes.Make("IconDecal", icon.transform).AddComponent<Image>();
        GameObject prefab = Scenes.Make("ColourButton");
        prefab.AddComponent<Button>();
        Scenes.Make("Colour", prefab.transform).AddComponent<Image>();
        Scenes.Make("Decal", prefab.transform).AddComponent<Image>();
        GameObject holder = Scenes.Make("TankGalleryHS");
        holder.SetActive(false);
        TankGalleryHS gallery = holder.AddComponent<TankGalleryHS>();
        gallery.buttonPrefab = Engine.AsPrefab(prefab);
        gallery.buttonContainer = Scenes.Make("Colours").transform;
        gallery.player = tank;
        gallery.showTank = icon;
        holder.SetActive(true);
        Assert.Equal("00-Grey-Tank", tank.GetComponent<SpriteRenderer>().sprite.name);
        Engine.Step();
        Click("Color Button6");
        Assert.Equal(6, TurnControl.Instance.color2);
        Assert.Equal("05-Red-Tank", tank.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void StartingSpawnsBothTanksAndShowsTheSplashScreens()
    {
        Start();
        PlayerControlP2.Instance.weaponP2["10-Napalm"] = 2;
        Play();
        Assert.Equal(new Vector3(10, 0, 0), two.transform.position);
        Assert.NotNull(player);
        Assert.True(Shown("RedSplash") && Find<CanvasGroup>("RedSplash").interactable);
        Assert.True(Find<CanvasGroup>("BlueSplash").interactable);
        Assert.Equal(2, Find<Transform>("InventoryP2").childCount);
        Assert.Equal(1, Find<Transform>("Inventory").childCount);
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
    }

    [Fact]
    public void TheTurnAlternatesAndOnlyThatSidesControlsWork()
    {
        Start();
        Play();
        Assert.True(Find<Button>("FireButton").IsInteractable());
        Assert.False(Find<Button>("FireButtonP2").IsInteractable());
        Assert.Equal(1, TurnControl.Instance.playerNumber);
        Click("FireButton");
        Engine.Run(5.6f);
        Assert.Equal(2, TurnControl.Instance.playerNumber);
        Assert.False(Find<Button>("FireButton").IsInteractable());
        Set("PowerSliderP2", 130);
        Set("Barrel AngleP2", 45);
        Engine.Step();
        Assert.Equal(45f, TurnControl.Instance.p2BarrelAngle);
        Click("FireButtonP2");
        Assert.True(TurnControl.Instance.playerTwoFired);
        Engine.Run(3);
        Assert.True(player.GetComponent<HealthScript>().hp < 200);
        Engine.Run(3);
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
        Assert.True(Find<Button>("FireButton").IsInteractable());
    }

    [Fact]
    public void PlayerTwoFiresDrivesShieldsRepairsAndLoses()
    {
        Start();
        PlayerControlP2 pc = PlayerControlP2.Instance;
        pc.weaponP2["03-rocket"] = 1;
        pc.addon = 1;
        pc.healthCrateInv = 1;
        Play();
        TurnControl.Instance.playerTurn = 2;
        pc.weaponName = "03-rocket";
        Engine.Step();
        Click("FireButtonP2");
        Assert.Equal(0, pc.weaponP2["03-rocket"]);
        Assert.Equal(3, TurnControl.Instance.p2FiredWeapon);
        Assert.Equal(1, pc.weaponId);

        Engine.SetAxis("HorizontalP2", -1);
        Engine.Step(2);
        Assert.True(two.GetComponent<Rigidbody2D>().velocity.x < 0);

        Click("AddOnButtonP2");
        Assert.True(two.GetComponent<HealthScriptP2>().shield);
        two.GetComponent<HealthScriptP2>().hp = 100;
        Click("RepairButtonP2");
        Assert.Equal(150f, two.GetComponent<HealthScriptP2>().hp);
        Assert.Equal(0, pc.healthCrateInv);

        two.GetComponent<HealthScriptP2>().hp = 0;
        Engine.Step();
        Assert.Equal(1, PlayerControl.Instance.winner);
        Assert.False(pc.alive);
        Engine.Run(2.1f);
        Assert.Equal("blue wins", Find<Image>("WinnerImage").sprite.name);
    }
}
