// A hot-seat match of two players on one device, from the shops to the winner.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HotSeatTests : MatchTest
{
    /// <summary>
    /// Holds player two's tank, found by its tag once the fight starts; player one's tank goes in
    /// the inherited player field.
    /// </summary>
    GameObject two;

    /// <summary>
    /// Loads the menu and opens the hot-seat scene, which begins in player one's shop.
    /// </summary>
    void Start()
    {
        Load(0);
        Click("HotSeatButton");
    }

    /// <summary>Player one starts, player two's shop fades in, player two starts, the fight
    /// begins.</summary>
    void Play()
    {
        Click("StartButton");
        // The 11 steps after each start let the next panel fade in before its button is clicked.
        // One second of run time then passes before both tanks are looked up by tag.
        Engine.Step(11);
        Click("StartButtonP2");
        Engine.Step(11);
        Click("FightButton");
        Engine.Run(1);
        player = GameObject.FindWithTag("Player One");
        two = GameObject.FindWithTag("Player Two");
    }

    [Fact]
    public void EachPlayerShopsWithTheirOwnMoneyInTurn()
    {
        Start();
        // Player two cannot start until player one has.
        Assert.False(Find<Button>("StartButtonP2").IsInteractable());
        // Weapon Button1 is the rocket here, and one bundle adds 5.
        Click("Weapon Button1");
        Click("addBundle");
        Assert.Equal(5, PlayerControl.Instance.weapon["03-rocket"]);
        Click("RepairKitButton");
        Click("purchase");
        Assert.Equal(1, PlayerControl.Instance.healthCrateInv);
        // Player one's total, checked below, is 1000 less 150 for the rocket bundle and 100 for
        // the repair kit, which leaves 750.
        Click("StartButton");
        Engine.Step(11);
        Assert.False(Find<Button>("StartButton").IsInteractable());

        PlayerControlP2 pc = PlayerControlP2.Instance;
        Click("Weapon Button0");
        Click("addBundleP2");
        Assert.Equal(5, pc.weaponP2["02-Advanced-Shell"]);
        // With the stock set below a full bundle of 5, subtracting a bundle leaves the 4
        // unchanged.
        pc.weaponP2["02-Advanced-Shell"] = 4;
        Click("subtractBundleP2");
        Assert.Equal(4, pc.weaponP2["02-Advanced-Shell"]);
        // Each item is selected and then bought with purchaseP2.
        foreach (string item in new[] { "ArmorButtonP2", "RepairKitButtonP2", "GuidesButtonP2" })
        {
            Click(item);
            Click("purchaseP2");
        }
        // Armour raises player two's health to 250, the repair kit count becomes 1, and the guides
        // set add-on 3.
        Assert.Equal(new[] { 250, 1, 3 }, new[] { (int)pc.playerTwoHealth, pc.healthCrateInv, pc.addon });
        // The costs are in purchase order: 100 for the shell bundle, 300 armour, 100 repair kit
        // and 175 guides, leaving 325. The subtract above gave nothing back.
        Assert.Equal(1000 - 100 - 300 - 100 - 175, pc.currentAmount);
        Assert.Equal(1000 - 150 - 100, PlayerControl.Instance.currentAmount);
        // With an add-on already held, the shield purchase leaves the add-on at 3.
        Click("ShieldButtonP2");
        Click("purchaseP2");
        Assert.Equal(3, pc.addon);
    }

    [Fact]
    public void EachPlayerPicksALookAndTheSavedBuildGetsTheFirstButton()
    {
        Load(0);
        PlayerPrefs.SetString("TankColor", "05-Red-Tank");
        PlayerPrefs.SetString("TankDecal", "03-Decal-Star");
        Click("HotSeatButton");
        // The picker has eight colour buttons. Color Button3 shows blue, and TurnControl stores 2,
        // the number at the front of 02-Blue-Tank.
        Assert.Equal(8, Find<Transform>("Colours").childCount);
        Click("Color Button3");
        Assert.Equal(new[] { "02-Blue-Tank", "02-Blue-Tank" }, new[] { Find<Image>("ShowTank").sprite.name, Find<Image>("Player-One-Icon").sprite.name });
        Assert.Equal(2, TurnControl.Instance.color);
        // Color Button0 is the saved look. It gives colour 5 and decal 3, the number prefixes of
        // 05-Red-Tank and 03-Decal-Star.
        Click("Color Button0");
        Assert.Equal(new[] { 5, 3 }, new[] { TurnControl.Instance.color, TurnControl.Instance.decal });

        // The tanks that fight wear the picked looks.
        Click("StartButton");
        GameObject one = GameObject.FindWithTag("Player One");
        Assert.Equal("05-Red-Tank", one.GetComponent<SpriteRenderer>().sprite.name);
        // The decal is drawn by the tank's third child.
        Assert.Equal("03-Decal-Star", one.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
        Engine.Step(11);
        // Player two's pick goes into color2 and leaves player one's colour at 5.
        Click("Color Button3");
        Assert.Equal(2, TurnControl.Instance.color2);
        Assert.Equal("02-Blue-Tank", Find<Image>("Player-Two-Icon").sprite.name);
        Click("StartButtonP2");
        Assert.Equal("02-Blue-Tank", GameObject.FindWithTag("Player Two").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(5, TurnControl.Instance.color);

        // A save whose look settings are gone: both pickers still fill, the first button grey.
        GameSave.SaveGame();
        // Deleting the PlayerPrefs file drops the look settings but keeps the game save. Both
        // pickers still fill, and the first button falls back to the grey tank.
        System.IO.File.Delete(System.IO.Path.Combine(dataPath, "PlayerPrefs.json"));
        Restart();
        Click("HotSeatButton");
        Assert.Equal(new[] { 8, 8 }, new[] { Find<Transform>("Colours").childCount, Find<Transform>("ColoursP2").childCount });
        Assert.Equal("00-Grey-Tank", Find<Transform>("Colours").GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void StartingSpawnsBothTanksAndShowsTheSplashScreens()
    {
        Start();
        // Player two gets two napalms before the fight, so its inventory grid holds one entry more
        // than player one's.
        PlayerControlP2.Instance.weaponP2["10-Napalm"] = 2;
        Play();
        // Player two spawns at x 10, the shop and splash screens are gone, and the turn is player
        // one's.
        Assert.Equal(new Vector3(10, 0, 0), two.transform.position);
        Assert.NotNull(player);
        Assert.False(Shown("ShopPanel") || Shown("RedSplash") || Shown("BlueSplash"));
        Assert.Equal(2, Find<Transform>("InventoryP2").childCount);
        Assert.Equal(1, Find<Transform>("Inventory").childCount);
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
    }

    [Fact]
    public void TheTurnAlternatesAndOnlyThatSidesControlsWork()
    {
        Start();
        Play();
        // Only the side whose turn it is can fire.
        Assert.True(Find<Button>("FireButton").IsInteractable());
        Assert.False(Find<Button>("FireButtonP2").IsInteractable());
        Assert.Equal(1, TurnControl.Instance.playerNumber);
        Click("FireButton");
        // The 5.6 s of run time covers the shot and the hand-over to player two.
        Engine.Run(5.6f);
        Assert.Equal(2, TurnControl.Instance.playerNumber);
        Assert.False(Find<Button>("FireButton").IsInteractable());
        // Player two faces the other way, so a barrel angle of 30 turns its pivot to 180 - 30 =
        // 150 degrees.
        Set("PowerSliderP2", 130);
        Set("Barrel AngleP2", 30);
        Engine.Step();
        Assert.Equal(30f, TurnControl.Instance.p2BarrelAngle);
        Assert.Equal(150f, two.transform.Find("BarrelPivotP2").eulerAngles.z, 3);
        Click("FireButtonP2");
        Assert.True(TurnControl.Instance.playerTwoFired);
        // Power 130 at that angle brings player one's hp below its starting 200 within three
        // seconds. Three more seconds hand the turn back.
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
        // The turn is set to player two directly, and one frame is stepped so that player two's
        // controls take clicks.
        TurnControl.Instance.playerTurn = 2;
        Engine.Step();
        Click("Weapon Button2");
        Assert.Equal("03-rocket", pc.weaponName);
        Click("AddOnButtonP2");
        Assert.True(two.GetComponent<HealthScriptP2>().shield);
        two.GetComponent<HealthScriptP2>().hp = 100;
        Click("RepairButtonP2");
        // The repair adds 50, taking 100 to 150, and uses up the one kit.
        Assert.Equal(150f, two.GetComponent<HealthScriptP2>().hp);
        Assert.Equal(0, pc.healthCrateInv);

        // Firing spends the only rocket and records weapon number 3 from the 03-rocket name. The
        // selection is then expected at weaponId 1.
        Click("FireButtonP2");
        Assert.Equal(0, pc.weaponP2["03-rocket"]);
        Assert.Equal(3, TurnControl.Instance.p2FiredWeapon);
        Assert.Equal(1, pc.weaponId);
        // A negative axis value drives player two's tank left.
        Engine.SetAxis("HorizontalP2", -1);
        Engine.Step(2);
        Assert.True(two.GetComponent<Rigidbody2D>().velocity.x < 0);

        // Zero hp ends the match within a frame: player one wins and player two is no longer
        // alive. About two seconds later the winner image names blue.
        two.GetComponent<HealthScriptP2>().hp = 0;
        Engine.Step();
        Assert.Equal(1, PlayerControl.Instance.winner);
        Assert.False(pc.alive);
        Engine.Run(2.1f);
        Assert.Equal("blue wins", Find<Image>("WinnerImage").sprite.name);
    }
}
