// Issue 4: the garage: tank look, decals, colour pickers, the weapon catalogue, screen helpers.
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>A button prefab with image children, and a Text as child 4 when asked.</summary>
    static GameObject ButtonPrefab(int images, bool priceText = false)
    {
        GameObject b = Scenes.Make("ButtonPrefab");
        b.AddComponent<Button>();
        for (int i = 0; i < images; i++) Scenes.Make("Image" + i, b.transform).AddComponent<Image>();
        if (priceText) Scenes.Label("Price", "", b.transform);
        return Engine.AsPrefab(b);
    }

    static Image ImageWithChild(string name)
    {
        Image image = Scenes.Make(name).AddComponent<Image>();
        Scenes.Make(name + "Decal", image.transform).AddComponent<Image>();
        return image;
    }

    static T Inactive<T>(string name) where T : Component
    {
        GameObject g = Scenes.Make(name);
        g.SetActive(false);
        return g.AddComponent<T>();
    }

    static SaveTankBuild SaveTankBuild()
    {
        SaveTankBuild save = Scenes.Make("SaveTankBuild").AddComponent<SaveTankBuild>();
        save.tank = Scenes.Make("ShownTank").AddComponent<Image>();
        save.decal = Scenes.Make("ShownDecal").AddComponent<Image>();
        return save;
    }

    /// <summary>The tank designer: the tank with its decal at child 2, the icons and the colour
    /// gallery, woken after its inspector fields are set.</summary>
    static TankGallery TankDesigner()
    {
        Scenes.Make("TurnControl").AddComponent<TurnControl>();
        GameObject player = Scenes.Make("Player");
        player.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 3; i++) Scenes.Make("Part" + i, player.transform).AddComponent<SpriteRenderer>();
        ImageWithChild("Player-One-Icon");
        TankGallery gallery = Inactive<TankGallery>("TankGallery");
        gallery.buttonPrefab = ButtonPrefab(2);
        gallery.buttonContainer = Scenes.Make("Buttons").transform;
        gallery.player = player;
        gallery.showTank = ImageWithChild("ShowTank");
        gallery.gameObject.SetActive(true);
        return gallery;
    }

    static string Sprite(string image) { return Find<Image>(image).sprite.name; }

    [Fact]
    public void TheTankDesignerShowsSavesAndResetsTheLook()
    {
        Load(0);
        TankGallery gallery = TankDesigner();
        GameObject player = gallery.player;
        SaveTankBuild save = SaveTankBuild();
        ResetTankBuild reset = Scenes.Make("Reset").AddComponent<ResetTankBuild>();
        reset.tank = save.tank;
        reset.decal = save.decal;
        Engine.Step();

        Assert.Equal("00-Grey-Tank", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(8, gallery.buttonContainer.childCount);
        Assert.Equal("00-Grey-Tank", Sprite("ShownTank"));
        Click("Color Button3");
        Assert.Equal("02-Blue-Tank", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("02-Blue-Tank", Sprite("ShowTank"));
        Assert.Equal("02-Blue-Tank", Sprite("Player-One-Icon"));
        Assert.Equal(3, TurnControl.Instance.color);

        save.tankColor = "02-Blue-Tank";
        save.tankDecal = "01-Decal-Skull";
        save.SaveTank();
        Assert.Equal("01-Decal-Skull", PlayerPrefs.GetString("TankDecal"));
        reset.ResetTank();
        Assert.Equal("00-Decal-Transparent", Sprite("ShownDecal"));
        Assert.Equal("00-Grey-Tank", save.tankColor);
    }

    [Fact]
    public void TheSavedBuildGetsTheFirstButton()
    {
        Load(0);
        PlayerPrefs.SetString("TankColor", "05-Red-Tank");
        PlayerPrefs.SetString("TankDecal", "03-Decal-Star");
        TankGallery gallery = TankDesigner();
        GameObject player = gallery.player;
        Engine.Step();
        Click("Color Button0");
        Assert.Equal("03-Decal-Star", player.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(5, TurnControl.Instance.color);
        Assert.Equal(3, TurnControl.Instance.decal);
    }

    DecalGallery DecalShop()
    {
        Load(0);
        SaveTankBuild();
        DecalGallery shop = Scenes.Make("DecalGallery").AddComponent<DecalGallery>();
        shop.buttonPrefab = ButtonPrefab(4, true);
        shop.buttonContainer = Scenes.Make("Decals").transform;
        shop.purchaseBtn = Scenes.ButtonTo("BuyDecalButton");
        shop.decal = Scenes.Make("DecalImage").AddComponent<Image>();
        shop.locked = new Sprite { name = "locked" };
        shop.unlocked = new Sprite { name = "unlocked" };
        shop.actualPurchaseBtns = Scenes.Panel("PurchasePanel");
        shop.errorPanel = Scenes.Panel("ErrorPanel");
        shop.errorText = Scenes.Label("ErrorText");
        shop.goldText = Scenes.Label("ShopGold");
        shop.goldText2 = Scenes.Label("ShopGold2");
        Engine.Step();
        return shop;
    }

    [Fact]
    public void ADecalIsBoughtWithGoldAndKeptOnTheNextStart()
    {
        DecalShop();
        Assert.Equal(5, Find<Transform>("Decals").childCount);
        Click("Decal Button0");
        Assert.Equal("00-Decal-Transparent", global::SaveTankBuild.Instance.tankDecal);

        Click("Decal Button2");
        Assert.True(Shown("PurchasePanel"));
        Click("BuyDecalButton");
        Assert.Equal(5, GlobalControl.Instance.gold);
        Assert.Equal("5", TextOf("ShopGold"));
        Assert.Equal("", Find<Transform>("Decal Button2").GetChild(4).GetComponent<Text>().text);
        Click("Decal Button2");
        Assert.Equal("02-Decal-Flames", Sprite("DecalImage"));
        Assert.Equal(5, GameSave.LoadGame()[35]);

        Resources.Load<GameObject>("Prefab/Decals/02-Decal-Flames").GetComponent<PaintDetails>().purchased = false;
        Restart();
        Assert.True(Resources.Load<GameObject>("Prefab/Decals/02-Decal-Flames").GetComponent<PaintDetails>().purchased);
    }

    [Fact]
    public void TooLittleGoldShowsTheErrorAndBuysNothing()
    {
        DecalShop();
        GlobalControl.Instance.gold = 9;
        Click("Decal Button1");
        Click("BuyDecalButton");
        Assert.True(Shown("ErrorPanel"));
        Assert.Equal(9, GlobalControl.Instance.gold);
        Assert.False(Resources.Load<GameObject>("Prefab/Decals/01-Decal-Skull").GetComponent<PaintDetails>().purchased);
        Assert.False(File.Exists(Path.Combine(dataPath, "ddata.sav")));
        Assert.False(Shown("PurchasePanel"));
    }

    [Fact]
    public void AColourChoiceShowsOnlyItsCheckMark()
    {
        Load(0);
        string[] colours = { "Black", "Red", "Green", "Blue", "Yellow", "Grey", "White", "Purple", "Orange", "Pink" };
        foreach (string c in colours)
        {
            Scenes.Panel(c + "Check", true).gameObject.AddComponent<Image>();
            Scenes.Panel(c + "CheckP2", true).gameObject.AddComponent<Image>();
        }
        Scenes.Make("PlayerControl").AddComponent<PlayerControl>();
        Scenes.Make("PlayerControlP2").AddComponent<PlayerControlP2>();
        ChooseTankColor one = Scenes.Make("Choose").AddComponent<ChooseTankColor>();
        ChooseTankColorP2 two = Scenes.Make("ChooseP2").AddComponent<ChooseTankColorP2>();
        Engine.Step();
        one.SavePlayerColorBlue();
        two.SavePlayerColorPink();
        Assert.Equal(4, PlayerControl.Instance.tankColor);
        Assert.Equal(10, PlayerControlP2.Instance.tankColor);
        Assert.Equal(new[] { "Blue" }, colours.Where(c => Shown(c + "Check")));
        Assert.Equal(new[] { "Pink" }, colours.Where(c => Shown(c + "CheckP2")));
    }

    [Fact]
    public void TheWeaponCatalogueShowsTheChosenWeapon()
    {
        Load(0);
        GameObject prefab = ButtonPrefab(1);
        WeaponItemDisplay display = prefab.AddComponent<WeaponItemDisplay>();
        display.btnSprite = prefab.transform.GetChild(0).GetComponent<Image>();
        WeaponGallery gallery = Scenes.Make("WeaponGallery").AddComponent<WeaponGallery>();
        gallery.buttonPrefab = prefab;
        gallery.buttonContainer = Scenes.Make("Weapons").transform;
        gallery.weaponName = Scenes.Label("WeaponName");
        gallery.description = Scenes.Label("WeaponDescription");
        gallery.sprite = Scenes.Make("WeaponSprite").AddComponent<Image>();
        gallery.weight = Scenes.Make("WeightBar").AddComponent<Image>();
        gallery.damage = Scenes.Make("DamageBar").AddComponent<Image>();
        Engine.Step(2);

        Assert.Equal(21, gallery.buttonContainer.childCount);
        Assert.Equal("03-rocket", Find<Transform>("Weapon Button2").GetChild(0).GetComponent<Image>().sprite.name);
        Click("Weapon Button2");
        Assert.Equal("Rocket", TextOf("WeaponName"));
        Assert.Equal("Flies straight and hits hard.", TextOf("WeaponDescription"));
        Assert.Equal(0.5f, Find<Image>("DamageBar").fillAmount, 4);
        Assert.Equal(0.53f, Find<Image>("WeightBar").fillAmount, 4);

        WeaponInventoryDisplay inventory = Scenes.Make("InventoryButton").AddComponent<WeaponInventoryDisplay>();
        inventory.btnName = Scenes.Label("InventoryName");
        inventory.sprite = Scenes.Make("ChosenSprite").AddComponent<Image>();
        inventory.Prime(Resources.Load<WeaponItem>("Prefab/Weapons/10-Napalm"));
        inventory.ChooseWeapon();
        Assert.Equal("Napalm", TextOf("InventoryName"));
        Assert.Equal("10-Napalm", Sprite("ChosenSprite"));
    }

    [Fact]
    public void ScreenHelpersFadeStepShowAndSize()
    {
        Load(0);
        TriPanelTransition tri = Scenes.Make("Tri").AddComponent<TriPanelTransition>();
        tri.openPanel = Scenes.Panel("Open");
        tri.closePanel = Scenes.Panel("Close1", true);
        tri.closePanel2 = Scenes.Panel("Close2", true);
        TurnPanelClose close = Scenes.Make("Close").AddComponent<TurnPanelClose>();
        close.closePanel = Scenes.Panel("TurnPanel", true);
        close.nonPlayerClosePanel = Scenes.Panel("OtherPanel", true);
        DeBugMP debug = Scenes.Make("Debug").AddComponent<DeBugMP>();
        debug.debugPanel = Scenes.Panel("DebugPanel");
        SliderButtonScript stepper = Scenes.Make("Stepper").AddComponent<SliderButtonScript>();
        stepper.slider = Scenes.SliderNamed("Power", 0, 2);
        SliderText shown = Scenes.Make("PowerLabel").AddComponent<SliderText>();
        shown.text = shown.gameObject.AddComponent<Text>();
        shown.sliderAmount = stepper.slider;
        GameObject grid = Scenes.Make("Grid");
        grid.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 300);
        grid.AddComponent<GridLayoutGroup>();
        grid.AddComponent<GridLayoutSizeHeight>().rows = 4;
        Engine.Step();
        Assert.Equal(new Vector2(75, 75), grid.GetComponent<GridLayoutGroup>().cellSize);

        tri.TransitionPanel();
        close.TransitionPanel();
        debug.TogglePanel();
        Engine.Step(5);
        Assert.Equal(0.5f, Find<CanvasGroup>("Open").alpha, 3);
        Assert.True(Find<CanvasGroup>("TurnPanel").blocksRaycasts);
        Engine.Step(6);
        Assert.True(Shown("Open") && !Shown("Close1") && !Shown("Close2") && Shown("DebugPanel"));
        Assert.False(Find<CanvasGroup>("TurnPanel").blocksRaycasts || Shown("OtherPanel"));
        debug.TogglePanel();
        Assert.False(Shown("DebugPanel"));

        stepper.sliderIncrease();
        stepper.sliderIncrease();
        stepper.sliderIncrease();
        Engine.Step();
        Assert.Equal("2", TextOf("PowerLabel"));
        stepper.sliderDecrease();
        Assert.Equal(1f, stepper.slider.value);
    }
}
