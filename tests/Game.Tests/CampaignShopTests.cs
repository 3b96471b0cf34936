// Issue 5: the campaign shop, the level-select panel and progress through the campaign map.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CampaignShopTests : GameTest
{
    static T Shop<T>() where T : Component { return Wire(Scenes.Make(typeof(T).Name).AddComponent<T>()); }

    /// <summary>The armour upgrade as the shop sets it: +50 HP for 300.</summary>
    static ArmorBtn Armor()
    {
        ArmorBtn armor = Shop<ArmorBtn>();
        armor.plusArmorRating = 50;
        armor.cost = 300;
        return armor;
    }

    void Open(int wealth)
    {
        Load(0);
        GlobalControl.Instance.wealth = wealth;
    }

    [Fact]
    public void PurchasesSpendWealthAndAreSaved()
    {
        Open(2000);
        ArmorBtn armor = Armor();
        UpgradeReload reload = Shop<UpgradeReload>();
        BuyRepairPack repair = Shop<BuyRepairPack>();
        BuyHaste haste = Shop<BuyHaste>();
        ArmorStart armorStart = Scenes.Make("ArmorStart").AddComponent<ArmorStart>();
        armorStart.armorLevel = Find<Text>("armorLevel");
        Engine.Step();
        Assert.Equal("0", TextOf("armorLevel"));

        armor.SelectArmor();
        Click("purchase");
        reload.SelectReload();
        Click("purchase");
        repair.BuyRepair();
        Click("purchase");
        haste.SelectHaste();
        Click("purchase");
        Assert.True(Find<Button>("equip").interactable);
        Click("equip");

        Assert.Equal("1", TextOf("armorLevel"));
        Assert.Equal("$1025", TextOf("capitol"));
        Assert.Equal("addonImage", Find<Image>("currentAddon").sprite.name);
        Restart();
        GlobalControl saved = GlobalControl.Instance;
        Assert.Equal(new[] { 1025, 250, 48, 1, 1, 5 }, new[] { saved.wealth, saved.playerHP, saved.shootTime, saved.healthInv, saved.haste, saved.attachment });
    }

    [Fact]
    public void TooLittleMoneyBuysNothingAndArmourStopsAt400()
    {
        Open(99);
        ArmorBtn armor = Armor();
        BuyRepairPack repair = Shop<BuyRepairPack>();
        BuyShieldGenerator shield = Shop<BuyShieldGenerator>();
        Engine.Step();
        armor.SelectArmor();
        Click("purchase");
        repair.BuyRepair();
        Click("purchase");
        shield.SelectShield();
        Click("purchase");
        Assert.Equal(new[] { 99, 200, 0, 0 }, new[] { GlobalControl.Instance.wealth, GlobalControl.Instance.playerHP, GlobalControl.Instance.healthInv, GlobalControl.Instance.shield });

        GlobalControl.Instance.playerHP = 400;
        armor.SelectArmor();
        Assert.False(Find<Button>("purchase").interactable);
        Assert.Equal("Upgrade Maxed", TextOf("purchaseLabel"));
    }

    [Fact]
    public void TheReloadUpgradeSpendsWhatIsLeftAfterOtherItemsAndStopsAtThreeSeconds()
    {
        Open(1000);
        UpgradeReload reload = Shop<UpgradeReload>();
        BuyRepairPack repair = Shop<BuyRepairPack>();
        Engine.Step();
        repair.BuyRepair();
        Click("purchase");
        reload.SelectReload();
        Click("purchase");
        Assert.Equal(650, GlobalControl.Instance.wealth);
        Assert.Equal(650, GameSave.LoadGame()[0]);

        GlobalControl.Instance.shootTime = 32;
        GameSave.SaveGame();
        Restart();
        reload = Shop<UpgradeReload>();
        Engine.Step();
        GlobalControl.Instance.wealth = 1000;
        reload.SelectReload();
        Click("purchase");
        Assert.Equal(30, GlobalControl.Instance.shootTime);
        reload.SelectReload();
        Assert.False(Find<Button>("purchase").interactable);
    }

    [Fact]
    public void TheEquipButtonFollowsTheAddOnEquippedSinceTheShopOpened()
    {
        Open(0);
        GlobalControl.Instance.flares = 1;
        GlobalControl.Instance.guides = 1;
        GlobalControl.Instance.stealth = 1;
        GlobalControl.Instance.attachment = 2;
        BuyFlares flares = Shop<BuyFlares>();
        BuyGuides guides = Shop<BuyGuides>();
        BuyStealth stealth = Shop<BuyStealth>();
        Engine.Step();
        guides.SelectGuides();
        Click("equip");
        Assert.Equal(3, GlobalControl.Instance.attachment);
        flares.SelectFlare();
        Assert.True(Find<Button>("equip").interactable);
        Click("equip");
        guides.SelectGuides();
        Assert.True(Find<Button>("equip").interactable);
        stealth.SelectStealth();
        Click("equip");
        Assert.Equal(4, GameSave.LoadGame()[5]);
    }

    [Fact]
    public void WeaponBundlesAreBoughtAndSoldBack()
    {
        Open(500);
        CampaignWeaponGallery gallery = Scenes.Make("CampaignWeaponGallery").AddComponent<CampaignWeaponGallery>();
        GameObject prefab = Scenes.Make("WeaponButton");
        prefab.AddComponent<Button>();
        prefab.AddComponent<InGameItemDisplay>();
        Scenes.Make("Icon", prefab.transform).AddComponent<Image>();
        gallery.buttonPrefab = Engine.AsPrefab(prefab);
        gallery.buttonContainer = Scenes.Make("Weapons").transform;
        Wire(gallery);
        Engine.Step();
        Assert.Equal(20, gallery.buttonContainer.childCount);

        Click("Weapon Button0");
        Assert.Equal("Advanced Shell", TextOf("weaponName"));
        Click("addBundle");
        Click("addBundle");
        Assert.Equal(10, GlobalControl.Instance.weaponinv["02-Advanced-Shell"]);
        Assert.Equal("$300", TextOf("currentCapitol"));
        Click("subtractBundle");
        Assert.Equal(5, GameSave.LoadGame()[7]);
        Assert.Equal(400, GlobalControl.Instance.wealth);

        GlobalControl.Instance.weaponinv["02-Advanced-Shell"] = 4;
        Click("subtractBundle");
        Assert.Equal(4, GlobalControl.Instance.weaponinv["02-Advanced-Shell"]);
    }

    [Fact]
    public void TheLevelSelectPanelShowsTheBuild()
    {
        Load(0);
        GlobalControl global = GlobalControl.Instance;
        global.wealth = 420;
        global.playerHP = 300;
        global.shootTime = 46;
        global.attachment = 3;
        TurnControl turn = Scenes.Make("TurnControl").AddComponent<TurnControl>();
        turn.campaign = true;
        Wire(Scenes.Make("LevelSelectAddon").AddComponent<LevelSelectAddon>()).currentAddon = Scenes.Make("Addon1").AddComponent<Image>();
        Wire(Scenes.Make("AddOnStart").AddComponent<AddOnStart>()).currentAddon = Scenes.Make("Addon2").AddComponent<Image>();
        Wire(Scenes.Make("Total").AddComponent<LevelSelectCurrentTotal>());
        Wire(Scenes.Make("Reload").AddComponent<LevelSelectReloadTime>());
        Wire(Scenes.Make("Hp").AddComponent<LevelSelectCurrentPlayerHp>());
        Engine.Step();
        Assert.Equal(new[] { "$420", "4.6 s", "300" }, new[] { TextOf("currentTotal"), TextOf("currentTime"), TextOf("currentHP") });
        Assert.Equal("guideIcon", Find<Image>("Addon1").sprite.name);
        Assert.Equal("guideIcon", Find<Image>("Addon2").sprite.name);
    }

    [Fact]
    public void ProgressOpensLevelsAndNeverGoesBack()
    {
        Load(0);
        GlobalControl.Instance.currentLevel = 3;
        GlobalControl.Instance.currentWorld = 2;
        foreach (int id in new[] { 2, 3, 4 })
        {
            LevelCheck level = Scenes.ButtonTo("Level" + id).gameObject.AddComponent<LevelCheck>();
            level.levelID = id;
            Wire(level).status = Scenes.Make("LevelStatus" + id).AddComponent<Image>();
            WorldCheck world = Scenes.ButtonTo("World" + id).gameObject.AddComponent<WorldCheck>();
            world.worldID = id - 1;
            Wire(world).status = Scenes.Make("WorldStatus" + id).AddComponent<Image>();
        }
        Engine.Step();
        Assert.Equal(new[] { "complete", "unlocked", "locked" }, new[] { 2, 3, 4 }.Select(id => Find<Image>("LevelStatus" + id).sprite.name));
        Assert.Equal(new[] { "complete", "unlocked", "locked" }, new[] { 2, 3, 4 }.Select(id => Find<Image>("WorldStatus" + id).sprite.name));
        Assert.False(Find<Button>("Level4").interactable);

        LevelEndCheck end = Scenes.Make("End").AddComponent<LevelEndCheck>();
        end.levelID = 2;
        end.nextLevel = 3;
        end.SetLevelStatus();
        Assert.Equal(3, GlobalControl.Instance.currentLevel);
        end.levelID = 3;
        end.nextLevel = 4;
        end.SetLevelStatus();
        WorldEndCheck worldEnd = Scenes.Make("WorldEnd").AddComponent<WorldEndCheck>();
        worldEnd.WorldID = 1;
        worldEnd.nextWorld = 2;
        worldEnd.SetWorldStatus();
        worldEnd.WorldID = 2;
        worldEnd.nextWorld = 3;
        worldEnd.SetWorldStatus();
        Assert.Equal(new[] { 4, 3 }, GameSave.LoadGame().Skip(2).Take(2));
    }

    [Fact]
    public void OlderArmourButtonsOpenOnlyTheNextLevel()
    {
        Load(0);
        ArmorLevel[] levels = new[] { 1, 2, 3 }.Select(n =>
        {
            ArmorLevel a = Scenes.ButtonTo("ArmorLvl" + n).gameObject.AddComponent<ArmorLevel>();
            a.buttonArmorLevel = n;
            return a;
        }).ToArray();
        Engine.Step();
        Assert.Equal(new[] { true, false, false }, levels.Select(a => a.GetComponent<Button>().interactable));
        levels[0].purchaseArmor();
        Assert.Equal(1, PlayerPrefs.GetInt("ArmorLevel"));
        Assert.Equal(1, levels[0].armorLevel);
    }
}
