// The garage: the tank designer and its decal shop, the colour pickers, the weapon
// catalogue and the tabs between them, reached from the menu.
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// All but the reset test start here: scene 0 is the menu, and its GarageButton opens the
    /// garage.
    /// </summary>
    static void Open()
    {
        Load(0);
        Click("GarageButton");
    }

    static string Sprite(string image) { return Find<Image>(image).sprite.name; }

    /// <summary>
    /// Clicks a tab, then steps 11 frames so the panel fade has finished before the test goes on.
    /// The tab test below sees alpha 0.5 after four steps and the panel fully shown after ten.
    /// </summary>
    static void Tab(string tab)
    {
        Click(tab);
        Engine.Step(11);
    }

    [Fact]
    public void ADecalIsBoughtWithGoldPickedSavedAndKeptOnTheNextStart()
    {
        Open();
        // The decal grid holds five buttons, and a fresh garage shows the transparent decal.
        Assert.Equal(5, Find<Transform>("Decals").childCount);
        Assert.Equal("00-Decal-Transparent", Sprite("ShownDecal"));
        // The game starts with 15 gold, and buying Decal Button2 leaves 5, so this decal costs 10.
        // The same 5 appears in the shop text and at save index 35. That is the slot the long save
        // layout adds, as the menu test's short save shows.
        Click("Decal Button2");
        Assert.True(Shown("PurchasePanel"));
        Click("BuyDecalButton");
        Assert.Equal(5, GlobalControl.Instance.gold);
        Assert.Equal("5", TextOf("ShopGold"));
        // The fifth child of the bought button is expected to have blank text once the decal is
        // owned.
        Assert.Equal("", Find<Transform>("Decal Button2").GetChild(4).GetComponent<Text>().text);
        Assert.Equal(5, GameSave.LoadGame()[35]);
        // Once the decal is owned, clicking its button puts it on the shown tank; SaveButton then
        // writes its name to PlayerPrefs.
        Click("Decal Button2");
        Assert.Equal("02-Decal-Flames", Sprite("ShownDecal"));
        Click("SaveButton");
        Assert.Equal("02-Decal-Flames", PlayerPrefs.GetString("TankDecal"));

        // The purchased flag sits on the loaded prefab, which survives the restart, so it is
        // cleared first. Only the saved game can set it back, and the checks after the restart
        // prove that it does.
        Resources.Load<GameObject>("Prefab/Decals/02-Decal-Flames").GetComponent<PaintDetails>().purchased = false;
        Restart();
        Click("GarageButton");
        Assert.True(Resources.Load<GameObject>("Prefab/Decals/02-Decal-Flames").GetComponent<PaintDetails>().purchased);
        Assert.Equal("02-Decal-Flames", Sprite("ShownDecal"));
        Assert.Equal("00-Grey-Tank", Sprite("ShownTank"));
    }

    [Fact]
    public void TooLittleGoldShowsTheErrorAndBuysNothing()
    {
        Open();
        // Nine gold is less than this decal's price. The purchase must therefore show the error
        // panel, keep the 9 gold, leave the prefab unbought, write no ddata.sav file and close the
        // purchase panel.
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
    public void ResetShowsTheDefaultLookWhichOnlySavingKeeps()
    {
        Load(0);
        // The look is stored before the garage opens, so the garage starts out showing the blue
        // tank.
        PlayerPrefs.SetString("TankColor", "02-Blue-Tank");
        PlayerPrefs.SetString("TankDecal", "03-Decal-Star");
        Click("GarageButton");
        Assert.Equal("02-Blue-Tank", Sprite("ShownTank"));
        // Reset changes only what is shown: PlayerPrefs keep the old decal until SaveButton writes
        // the grey tank and the transparent decal.
        Click("ResetButton");
        Assert.Equal(new[] { "00-Grey-Tank", "00-Decal-Transparent" }, new[] { Sprite("ShownTank"), Sprite("ShownDecal") });
        Assert.Equal("03-Decal-Star", PlayerPrefs.GetString("TankDecal"));
        Click("SaveButton");
        Assert.Equal("00-Grey-Tank", PlayerPrefs.GetString("TankColor"));
        Assert.Equal("00-Decal-Transparent", PlayerPrefs.GetString("TankDecal"));
    }

    [Fact]
    public void TheTabsSwitchPanelsAndAColourChoiceShowsOnlyItsCheckMark()
    {
        Open();
        // While the designer tab is open, the colour buttons take no clicks. Once the colour tab
        // is open, the designer's buy and save buttons take none either.
        Assert.False(Find<Button>("BlueButton").IsInteractable());
        Click("ColourTab");
        Engine.Step(4);
        Assert.Equal(0.5f, Find<CanvasGroup>("ColourPanel").alpha, 3);
        Engine.Step(6);
        Assert.True(Shown("ColourPanel") && !Shown("DesignerPanel") && !Shown("WeaponPanel"));
        Assert.False(Find<Button>("BuyDecalButton").IsInteractable() || Find<Button>("SaveButton").IsInteractable());

        // The names are in colour-code order, and a pick stores its one-based place: Blue, fourth,
        // gives 4 and Pink, tenth, gives 10. Buttons ending in P2 set player two's colour.
        string[] colours = { "Black", "Red", "Green", "Blue", "Yellow", "Grey", "White", "Purple", "Orange", "Pink" };
        // Green is picked before Blue to show that a later pick clears the earlier check mark.
        Click("GreenButton");
        Click("BlueButton");
        Click("PinkButtonP2");
        Assert.Equal(4, PlayerControl.Instance.tankColor);
        Assert.Equal(10, PlayerControlP2.Instance.tankColor);
        Assert.Equal(new[] { "Blue" }, colours.Where(c => Shown(c + "Check")));
        Assert.Equal(new[] { "Pink" }, colours.Where(c => Shown(c + "CheckP2")));
    }

    [Fact]
    public void TheWeaponCatalogueShowsTheChosenWeaponInItsSizedGrid()
    {
        Open();
        Tab("WeaponTab");
        Transform grid = Find<Transform>("Weapons");
        // There is one button for each of the 21 weapons the menu test counts, in 100-unit cells
        // against the decal grid's 120.
        Assert.Equal(21, grid.childCount);
        Assert.Equal(new Vector2(100, 100), grid.GetComponent<GridLayoutGroup>().cellSize);
        Assert.Equal(new Vector2(120, 120), Find<GridLayoutGroup>("Decals").cellSize);
        Assert.Equal("03-rocket", Find<Transform>("Weapon Button2").GetChild(0).GetComponent<Image>().sprite.name);
        // Weapon Button2 is the rocket. Choosing it fills the name, description, sprite and both
        // bars, and the bars are compared to four decimal places.
        Click("Weapon Button2");
        Assert.Equal("Rocket", TextOf("WeaponName"));
        Assert.Equal("Flies straight and hits hard.", TextOf("WeaponDescription"));
        Assert.Equal("03-rocket", Sprite("WeaponSprite"));
        Assert.Equal(0.5f, Find<Image>("DamageBar").fillAmount, 4);
        Assert.Equal(0.53f, Find<Image>("WeightBar").fillAmount, 4);
    }
}
