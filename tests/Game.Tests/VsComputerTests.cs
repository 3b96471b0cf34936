// A match against the computer, from the pre-match shop to the winner's panel.
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VsComputerTests : MatchTest
{
    void OpenShop()
    {
        Load(0);
        Click("VsComputerButton");
    }

    [Fact]
    public void ThePreMatchShopOpensOnADifficultyAndSpendsTheMatchMoney()
    {
        OpenShop();
        // The start button stays disabled until a difficulty is chosen.
        Assert.False(Find<Button>("StartButton").IsInteractable());
        Click("HardButton");
        Assert.True(Find<Button>("StartButton").IsInteractable());
        // The Hard button sets difficulty 3.
        Assert.Equal(3, GlobalControl.Instance.difficulty);
        Click("Weapon Button1");
        Click("addBundle");
        Click("ArmorButton");
        Click("purchase");
        Click("RepairKitButton");
        Click("purchase");
        Click("GuidesButton");
        Click("purchase");
        PlayerControl pc = PlayerControl.Instance;
        // The rocket bundle adds 5 rockets, armor raises health to 250, the repair kit adds one
        // crate and the guides set add-on 3.
        Assert.Equal(new[] { 5, 250, 1, 3 }, new[] { pc.weapon["03-rocket"], (int)pc.playerOneHealth, pc.healthCrateInv, pc.addon });
        // The purchases are taken from a starting 1000: 150 for rockets, 300 for armor, 100 for
        // the kit and 175 for the guides, which leaves 275.
        Assert.Equal(1000 - 150 - 300 - 100 - 175, pc.currentAmount);
        // Only one add-on is held, so buying a shield while the guides are owned changes neither
        // the add-on nor the balance.
        Click("ShieldButton");
        Click("purchase");
        Assert.Equal(3, pc.addon);
        Assert.Equal(275, pc.currentAmount);

        // Removing the bundle takes the 5 rockets back to 0, and a second removal at 0 leaves the
        // count at 0.
        Click("subtractBundle");
        Assert.Equal(0, pc.weapon["03-rocket"]);
        Click("subtractBundle");
        Assert.Equal(0, pc.weapon["03-rocket"]);
        // With 3 rockets, fewer than one bundle, removing a bundle leaves the count unchanged.
        pc.weapon["03-rocket"] = 3;
        Click("subtractBundle");
        Assert.Equal(3, pc.weapon["03-rocket"]);
    }

    [Fact]
    public void StartingSpawnsBothTanksAndBuildsTheWeaponPicker()
    {
        StartMatch(("02-Advanced-Shell", 5), ("10-Napalm", 3));
        Assert.Equal(new Vector3(-10, 0, 0), player.transform.position);
        Assert.Equal(new Vector3(10, 0, 0), enemy.transform.position);
        // The picker holds the basic shell plus the two weapons passed to StartMatch, so it has
        // three entries.
        Assert.Equal(3, Find<Transform>("Inventory").childCount);
        Assert.Equal("01-Basic Shell", PlayerControl.Instance.weaponName);
        Click("Weapon Button3");
        Assert.Equal("10-Napalm", PlayerControl.Instance.weaponName);
        // The third picker button selects napalm, so weaponId is 3.
        Assert.Equal(3, PlayerControl.Instance.weaponId);
        Assert.Equal("3", TextOf("WeaponAmount"));
        PlayerControl.Instance.weapon["10-Napalm"] = 0;
        // One frame must pass before the picker notices napalm has run out and disables its
        // button.
        Engine.Step();
        Assert.False(Find<Transform>("Inventory").GetChild(2).GetComponent<Button>().interactable);
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void TurnsPassBetweenThePlayerAndTheComputer()
    {
        StartMatch();
        // Turn 1 is the player's and turn 2 is the computer's.
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
        Click("FireButton");
        Assert.False(Find<Button>("FireButton").IsInteractable());
        // About 5.6 s after the player fires, the turn passes to the computer and the player's
        // fired flag is cleared.
        Engine.Run(5.6f);
        Assert.Equal(2f, TurnControl.Instance.playerTurn);
        Assert.False(TurnControl.Instance.playerOneFired);
        Engine.Run(5.1f);
        Assert.True(TurnControl.Instance.playerTwoFired);
        Assert.Equal("enemy shot", Find<AudioSource>("SoundFXManager").played.Last().name);
        Engine.Run(5.6f);
        // The computer's shell has landed on the player by now, and the turn has come back with
        // one round counted.
        Assert.True(player.GetComponent<HealthScript>().hp < 200);
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
        Assert.Equal(1, TurnControl.Instance.vsPcRound);
        Assert.True(Find<Button>("FireButton").IsInteractable());

        // A tank too high for the computer's barrel still draws a finite shot.
        player.transform.position = new Vector3(-10, 10, 0);
        Click("FireButton");
        Engine.Run(5.6f);
        // The velocity must be finite even when the tank is out of reach.
        Rigidbody2D shot = StepUntilShells(300).First();
        Assert.True(float.IsFinite(shot.velocity.x) && float.IsFinite(shot.velocity.y), "fired " + shot.velocity);
    }

    [Fact]
    public void FlaresFiredAsTheComputersShellComesStopItShortOfTheTank()
    {
        // A fixed seed makes the computer's shot, and so the flare timing, repeatable.
        Random.InitState(1);
        OpenShop();
        Click("EasyButton");
        Click("FlaresButton");
        Click("purchase");
        Click("StartButton");
        // The wait lets the match scene spawn the tanks before the player is looked up by tag.
        Engine.Run(1.2f);
        player = GameObject.FindWithTag("Player One");
        Click("FireButton");
        // The computer fires 4 s into its turn, at 10.8 s; the flares go up a second before and
        // come down ahead of the tank as its shell comes.
        Engine.Run(10f - Time.time);
        Click("AddOnButton");
        Engine.Run(1.5f);
        Assert.True(TurnControl.Instance.playerTwoFired);
        // The shell bursts between x = -7 and x = -3, short of the player.
        Assert.Contains(Engine.Active<ExplosionDamage>(), e => e.transform.position.x > -7 && e.transform.position.x < -3);
        // The player takes no damage.
        Assert.Equal(200f, player.GetComponent<HealthScript>().hp);
    }

    [Fact]
    public void TheComputerPicksItsWeaponByDifficulty()
    {
        StartMatch();
        GlobalControl.Instance.difficulty = 2;
        Object.Destroy(enemy);
        // After the difficulty change, the enemy is destroyed and re-created from the shop's enemy
        // prefab at the same spot.
        enemy = Object.Instantiate(GameObject.Find("Shop").GetComponent<LoadLevel>().enemy, new Vector3(10, 0, 0), Quaternion.identity);
        Random.InitState(3);
        TurnControl.Instance.playerTurn = 2;
        Engine.Run(5.1f);
        string[] medium = { "01-Basic Shell(Clone)", "02-Advanced-Shell(Clone)", "03-rocket(Clone)", "10-Napalm(Clone)" };
        // At medium difficulty the computer's single projectile is one of these four weapons.
        Assert.Contains(Engine.Active<Rigidbody2D>().Single(b => b.CompareTag("Projectile")).name, medium);
        // The medium enemy starts with 250 hp.
        Assert.Equal(250f, enemy.GetComponent<HealthEnemyScript>().hp);
    }

    [Fact]
    public void AddOnsAndRepairKitsWorkInTheMatch()
    {
        OpenShop();
        Click("EasyButton");
        // Here the add-on and the kits are set directly rather than bought; add-on 1 is the
        // shield.
        PlayerControl.Instance.addon = 1;
        PlayerControl.Instance.healthCrateInv = 2;
        Click("StartButton");
        Engine.Run(1.2f);
        player = GameObject.FindWithTag("Player One");
        Click("AddOnButton");
        Assert.True(player.GetComponent<HealthScript>().shield);
        Assert.False(Find<Button>("AddOnButton").interactable);
        // The cooldown lasts 90 s: the timer is half full at 45 s, and the button is enabled again
        // just after 90 s.
        Engine.Run(45);
        Assert.Equal(0.5f, Find<Image>("coolDownTimer").fillAmount, 2);
        Engine.Run(45.1f);
        Assert.True(Find<Button>("AddOnButton").interactable);

        player.GetComponent<HealthScript>().hp = 150;
        // Each kit restores 25 hp up to a cap of 200, so 150 becomes 175 and 190 becomes 200, not
        // 215.
        Click("RepairButton");
        Assert.Equal(175f, player.GetComponent<HealthScript>().hp);
        player.GetComponent<HealthScript>().hp = 190;
        Click("RepairButton");
        Assert.Equal(200f, player.GetComponent<HealthScript>().hp);
        Assert.Equal(0, PlayerControl.Instance.healthCrateInv);
        // With both kits used, the repair button is disabled.
        Assert.False(Find<Button>("RepairButton").interactable);
    }

    [Fact]
    public void FlaresAndTheGuideFireFromTheTank()
    {
        OpenShop();
        Click("EasyButton");
        // Add-on 2 is the flares, and one click launches 10 of them.
        PlayerControl.Instance.addon = 2;
        Click("StartButton");
        Engine.Run(1.2f);
        Click("AddOnButton");
        Engine.Run(0.6f);
        Assert.Equal(10, Engine.Active<FlareScript>().Length);
        PlayerControl.Instance.addon = 3;
        // After the add-on is changed during the match, the button is set up again so that it
        // fires the guides.
        GameObject.Find("AddOnButton").GetComponent<AddOnBtnVsPC>().AddOnBtnSetup();
        Engine.Run(60);
        Click("AddOnButton");
        Engine.Run(1);
        // The count of laser guides is checked as a range from 9 to 11.
        Assert.InRange(Engine.Active<Rigidbody2D>().Count(b => b.name == "LaserGuide(Clone)"), 9, 11);
    }

    [Fact]
    public void DestroyingTheComputerWinsAndReportsTheAchievements()
    {
        StartMatch();
        // With 10 hp left and power 130, the player's first shell destroys the enemy.
        enemy.GetComponent<HealthEnemyScript>().hp = 10;
        Set("PowerSlider", 130);
        Click("FireButton");
        Engine.Run(3);
        Assert.Equal(1, PlayerControl.Instance.winner);
        // Unity's bool conversion makes a destroyed object read as false.
        Assert.False(enemy);
        // The game-over panel appears about 2 s after the win.
        Engine.Run(2.1f);
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal("blue wins", Find<Image>("WinnerImage").sprite.name);
        // The keys are sorted so the order in which the achievements were reported does not
        // matter.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_QUICK_WIN", "ACHIEVEMENT_ID_WIN_EASY" }, PlayGamesPlatform.Instance.Achievements.Keys.OrderBy(k => k));
        Click("MenuButton");
        // Back at the menu, the scene contains GoogleText.
        Assert.NotNull(GameObject.Find("GoogleText"));
    }
}
