// The campaign shop, the map with its level-select panel, and progress through the map.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampaignShopTests : GameTest
{
    /// <summary>From the menu to the campaign map, then the shop, with the given wealth and what
    /// else the save holds set first.</summary>
    static void Open(int wealth, Action saved = null)
    {
        Load(0);
        // These are set once the menu scene has loaded and before the campaign button is clicked,
        // so the map and shop open with them.
        GlobalControl.Instance.wealth = wealth;
        saved?.Invoke();
        Click("CampaignButton");
        Click("ShopButton");
    }

    static void Buy(params string[] items)
    {
        foreach (string item in items)
        {
            // An item is selected before purchase is pressed; a purchase the shop refuses leaves
            // wealth and stock unchanged, which the next test relies on.
            Click(item);
            Click("purchase");
        }
    }

    [Fact]
    public void PurchasesSpendWealthAndAreSaved()
    {
        Open(2000);
        Assert.Equal("0", TextOf("armorLevel"));
        Buy("ArmorButton", "ReloadButton", "RepairKitButton", "HasteButton");
        Assert.True(Find<Button>("equip").interactable);
        Click("equip");

        Assert.Equal("1", TextOf("armorLevel"));
        // The four purchases took the wealth from 2000 to 1025, 975 in all.
        Assert.Equal("$1025", TextOf("capitol"));
        Assert.Equal("addonImage", Find<Image>("currentAddon").sprite.name);
        Click("MapButton");
        // shootTime is kept in tenths of a second: the 48 saved below shows here as 4.8 s, and the
        // one armour level raised HP from the default 200 to 250.
        Assert.Equal(new[] { "$1025", "250", "4.8 s" }, new[] { TextOf("currentTotal"), TextOf("currentHP"), TextOf("currentTime") });
        // The equipped add-on is haste, which the save records as attachment 5.
        Assert.Equal("hasteIcon", Find<Image>("currentAddon").sprite.name);
        Click("Level1");
        Engine.Run(1.1f);
        // The armour bought in the shop carries into the level's player.
        Assert.Equal(250f, GameObject.FindWithTag("Player One").GetComponent<HealthScript>().hp);
        // Everything asserted after this must have been written to the save file.
        Restart();
        GlobalControl saved = GlobalControl.Instance;
        Assert.Equal(new[] { 1025, 250, 48, 1, 1, 5 }, new[] { saved.wealth, saved.playerHP, saved.shootTime, saved.healthInv, saved.haste, saved.attachment });
    }

    [Fact]
    public void TooLittleMoneyBuysNothingAndArmourStopsAt400()
    {
        // At 99 none of the three items can be paid for, so wealth, the default 200 HP, repair
        // kits and shields all stay as they were.
        Open(99);
        Buy("ArmorButton", "RepairKitButton", "ShieldButton");
        Assert.Equal(new[] { 99, 200, 0, 0 }, new[] { GlobalControl.Instance.wealth, GlobalControl.Instance.playerHP, GlobalControl.Instance.healthInv, GlobalControl.Instance.shield });

        // 400 HP is the armour cap: selecting armour at that level disables purchase and relabels
        // it.
        GlobalControl.Instance.playerHP = 400;
        Click("ArmorButton");
        Assert.False(Find<Button>("purchase").interactable);
        Assert.Equal("Upgrade Maxed", TextOf("purchaseLabel"));
    }

    [Fact]
    public void TheReloadUpgradeStopsAtThreeSeconds()
    {
        // The 32 is set before the shop opens; one upgrade brings it to 30 (3 s) for 250 of the
        // 1000.
        Open(1000, () => GlobalControl.Instance.shootTime = 32);
        Buy("ReloadButton");
        Assert.Equal(30, GlobalControl.Instance.shootTime);
        // Click only finds an interactable button, so purchase is still enabled here, yet it
        // neither lowers the reload further nor charges; reselecting Reload is what greys it.
        Click("purchase");
        Assert.Equal(new[] { 30, 750 }, new[] { GlobalControl.Instance.shootTime, GlobalControl.Instance.wealth });
        Click("ReloadButton");
        Assert.False(Find<Button>("purchase").interactable);
    }

    [Fact]
    public void TheEquipButtonFollowsTheAddOnEquippedSinceTheShopOpened()
    {
        // The save owns flares, guides and stealth with add-on 2 equipped; guides equips as 3 and
        // stealth as 4, the value at save index 5.
        Open(0, () =>
        {
            GlobalControl.Instance.flares = 1;
            GlobalControl.Instance.guides = 1;
            GlobalControl.Instance.stealth = 1;
            GlobalControl.Instance.attachment = 2;
        });
        Click("GuidesButton");
        Click("equip");
        Assert.Equal(3, GlobalControl.Instance.attachment);
        Click("FlaresButton");
        // Equip re-enables for an owned add-on other than the one equipped, including one equipped
        // earlier in this visit.
        Assert.True(Find<Button>("equip").interactable);
        Click("equip");
        Click("GuidesButton");
        Assert.True(Find<Button>("equip").interactable);
        Click("StealthButton");
        Click("equip");
        Assert.Equal(4, GameSave.LoadGame()[5]);
    }

    [Fact]
    public void WeaponBundlesAreBoughtAndSoldBack()
    {
        Open(500);
        // The shop lists 20 weapons, and button 0 is the Advanced Shell.
        Assert.Equal(20, Find<Transform>("ShopWeapons").childCount);

        Click("Weapon Button0");
        Assert.Equal("Advanced Shell", TextOf("upgradeName"));
        // Each bundle costs 100 and adds 5: two take 500 to 300 and leave 10 shells.
        Click("addBundle");
        Click("addBundle");
        Assert.Equal(10, GlobalControl.Instance.weaponinv["02-Advanced-Shell"]);
        Assert.Equal("$300", TextOf("capitol"));
        // Selling a bundle back refunds its 100, and save index 7 holds the 5 shells left.
        Click("subtractBundle");
        Assert.Equal(5, GameSave.LoadGame()[7]);
        Assert.Equal(400, GlobalControl.Instance.wealth);

        // With fewer than a bundle's 5 left, selling back removes nothing.
        GlobalControl.Instance.weaponinv["02-Advanced-Shell"] = 4;
        Click("subtractBundle");
        Assert.Equal(4, GlobalControl.Instance.weaponinv["02-Advanced-Shell"]);
    }

    [Fact]
    public void TheMapShowsProgressAndOpensOnlyReachedLevels()
    {
        Load(0);
        // Level and world 0 count as nothing reached: both markers read locked and Level1 cannot
        // be opened.
        GlobalControl.Instance.currentLevel = 0;
        GlobalControl.Instance.currentWorld = 0;
        Click("CampaignButton");
        Assert.Equal(new[] { "locked", "locked" }, new[] { Find<Image>("Level1Status").sprite.name, Find<Image>("World1Status").sprite.name });
        Assert.False(Find<Button>("Level1").interactable);

        Load(0);
        // At level and world 3, Level1 and World1 read complete and Level1 stays playable.
        GlobalControl.Instance.currentLevel = 3;
        GlobalControl.Instance.currentWorld = 3;
        Click("CampaignButton");
        Assert.Equal(new[] { "complete", "complete" }, new[] { Find<Image>("Level1Status").sprite.name, Find<Image>("World1Status").sprite.name });
        Click("Level1");
        Assert.Equal(Scenes.CampaignLevelScene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // Replaying an earlier level keeps the progress.
        TurnControl.Instance.gameOver = true;
        // After the ended level's 2.1 s the continue button is up; continuing must leave save
        // indices 2 and 3 at 3 and 3 and lead back to the level-select panel.
        Engine.Run(2.1f);
        Click("ContinueButton");
        Assert.Equal(new[] { 3, 3 }, GameSave.LoadGame().Skip(2).Take(2));
        Assert.NotNull(GameObject.Find("LevelSelectPanel"));
    }
}
