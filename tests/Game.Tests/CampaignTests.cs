// A campaign level from the map, battles in real time, hazards and pickups, the level's
// end, the rewarded ad, and the tutorial from the menu.
using System;
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class CampaignTests : MatchTest
{
    /// <summary>
    /// The player's health, taken by Play when a test starts a level.
    /// </summary>
    HealthScript health;

    /// <summary>
    /// Opens Level1 from the menu. before runs on the freshly loaded menu, so the saved values and
    /// prefs it sets are in place when the level reads them, and 1.1 s of play is run before the
    /// test acts.
    /// </summary>
    void Play(Action before = null)
    {
        Load(0);
        before?.Invoke();
        Click("CampaignButton");
        Click("Level1");
        player = GameObject.FindWithTag("Player One");
        health = player.GetComponent<HealthScript>();
        Engine.Run(1.1f);
    }

    /// <summary>Shells in the air and the blasts of those that landed.</summary>
    static int Shells() { return Engine.Active<Rigidbody2D>().Count(b => b.CompareTag("Projectile")) + Engine.Active<ExplosionDamage>().Length; }

    [Fact]
    public void ThePlayerFightsWithTheSavedLookAndTheCampaignInventory()
    {
        Play(() =>
        {
            PlayerPrefs.SetString("TankColor", "03-Green-Tank");
            GlobalControl.Instance.weaponinv["03-rocket"] = 2;
        });
        // The tank colour from PlayerPrefs sets both the player's sprite and the ShowTank image.
        Assert.Equal("03-Green-Tank", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("03-Green-Tank", Find<Image>("ShowTank").sprite.name);
        Click("InventoryButton");
        Assert.Equal(2, PlayerControl.Instance.weapon["03-rocket"]);
        Engine.Step();
        Click("Weapon Button2");
        Click("FireButton");
        // Firing the rocket takes it from both the campaign inventory and the level's stock: 2
        // becomes 1 in each.
        Assert.Equal(1, GlobalControl.Instance.weaponinv["03-rocket"]);
        Assert.Equal(1, PlayerControl.Instance.weapon["03-rocket"]);
    }

    [Fact]
    public void TheFireButtonWaitsForTheReloadWhichHasteHalvesAndAHitRestarts()
    {
        Play();
        // The base reload is about 5 s: the button is still locked at 4.9 s and free again by 5.1
        // s.
        Click("FireButton");
        Engine.Step();
        Assert.False(Find<Button>("FireButton").interactable);
        Engine.Run(4.9f);
        Assert.False(Find<Button>("FireButton").interactable);
        Engine.Run(0.2f);
        Assert.True(Find<Button>("FireButton").interactable);

        // Haste halves the reload to about 2.5 s, so 2.6 s is enough.
        TurnControl.Instance.gameObject.GetComponent<PlayerTurnControlScriptC>().haste = true;
        Click("FireButton");
        Engine.Run(2.6f);
        Assert.True(Find<Button>("FireButton").interactable);
        Engine.Run(3);
        Click("FireButton");
        Engine.Run(4);
        // A disrupting blast at the player restarts the reload: 4.9 s later the button is still
        // locked, and by 5.1 s it is free.
        ExplosionDamage freeze = Spawn("Prefab/Explosions/SmallExplosion", player.transform.position).GetComponent<ExplosionDamage>();
        freeze.disrupt = true;
        Engine.Run(4.9f);
        Assert.False(Find<Button>("FireButton").interactable);
        Engine.Run(0.2f);
        Assert.True(Find<Button>("FireButton").interactable);
    }

    [Fact]
    public void TheEquippedAddOnAndRepairKitsWork()
    {
        Play(() =>
        {
            GlobalControl.Instance.attachment = 4;
            GlobalControl.Instance.healthInv = 1;
        });
        Engine.Step();
        // Attachment 4 is the stealth add-on, and its icon is showing one frame into the level.
        Assert.Equal("stealthIcon", Find<Image>("currentAddon").sprite.name);
        // Stealth lasts about 5 s, and the add-on button stays off meanwhile.
        Click("AddOnButton");
        Assert.True(health.stealth);
        Assert.False(Find<Button>("AddOnButton").interactable);
        Engine.Run(5.1f);
        Assert.False(health.stealth);

        health.hp = 120;
        // A repair kit restores 50 HP (120 to 170) and uses up the only kit; with none left, the
        // button is off from the next frame.
        Click("RepairButton");
        Assert.Equal(170f, health.hp);
        Assert.Equal(0, GlobalControl.Instance.healthInv);
        Engine.Step();
        Assert.False(Find<Button>("RepairButton").interactable);
    }

    [Fact]
    public void EnemiesFireOnTheirCooldownsButNotAtAStealthedPlayer()
    {
        Play();
        // Each kind goes through the generic CampaignEnemy by reflection, since the kind is only a
        // runtime Type here.
        Type[] kinds = { typeof(APCCampaignAI), typeof(EnemyCampaignAI), typeof(EnemyBossCampaignAI), typeof(FidgetAI), typeof(GunPodCampaignAI),
            typeof(GunPodRedCampaignAI), typeof(RangedEnemyCampaignAI), typeof(SmallMortorCampaignAI), typeof(MovingMiniBossAI) };
        foreach (Type kind in kinds)
        {
            MonoBehaviour enemy = (MonoBehaviour)typeof(Scenes).GetMethod("CampaignEnemy").MakeGenericMethod(kind).Invoke(null, new object[] { new Vector3(10, 0, 0) });
            // The ranged enemy has no stealth check.
            health.stealth = kind != typeof(RangedEnemyCampaignAI);
            Engine.Step();
            // OnBecameVisible is sent by hand, so each enemy's firing can only start from this
            // frame, 10 units from the origin.
            enemy.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
            if (health.stealth)
            {
                // While stealthed, four seconds must pass with no shell in the air and no blast.
                Engine.Run(4);
                Assert.True(Shells() == 0, kind.Name + " fired at a stealthed player");
            }
            health.stealth = false;
            // Unstealthed, the same four seconds must bring a shot.
            Engine.Run(4);
            Assert.True(Shells() > 0, kind.Name + " did not fire");
            Object.Destroy(enemy.gameObject);
            // Shells() counts blasts too, so the enemy is removed, its shells get 3 s to land, and
            // the blasts are destroyed with a frame stepped, letting the next kind start from
            // zero.
            Engine.Run(3);
            foreach (ExplosionDamage blast in Engine.Active<ExplosionDamage>()) Object.Destroy(blast.gameObject);
            Engine.Step();
        }
    }

    [Fact]
    public void AnEnemyThatCannotReachThePlayerAtItsAngleFiresAtItsFloorPower()
    {
        Play();
        // The player sits high up at (-10, 20), which the test expects to be out of reach at the
        // enemies' angles.
        player.transform.position = new Vector3(-10, 20, 0);
        // The level's own enemy and gun pod are removed so that only the enemy under test can
        // fire.
        foreach (string level in new[] { "EnemyCampaignAI", "GunPodCampaignAI" }) Object.Destroy(GameObject.Find(level));
        Type[] kinds = { typeof(APCCampaignAI), typeof(EnemyCampaignAI), typeof(EnemyBossCampaignAI), typeof(FidgetAI),
            typeof(RangedEnemyCampaignAI), typeof(MovingMiniBossAI) };
        foreach (Type kind in kinds)
        {
            MonoBehaviour enemy = (MonoBehaviour)typeof(Scenes).GetMethod("CampaignEnemy").MakeGenericMethod(kind).Invoke(null, new object[] { new Vector3(5, 0, 0) });
            Engine.Step();
            enemy.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
            // Up to 200 frames are allowed for a first shot; float.IsFinite rejects NaN and
            // infinite velocities, so each shot must be a real one.
            Rigidbody2D[] shells = StepUntilShells(200);
            Assert.True(shells.Length > 0, kind.Name + " did not fire");
            Assert.All(shells, s => Assert.True(float.IsFinite(s.velocity.x) && float.IsFinite(s.velocity.y), kind.Name + " fired " + s.velocity));
            Object.Destroy(enemy.gameObject);
            foreach (Rigidbody2D shell in shells) Object.Destroy(shell.gameObject);
            Engine.Step();
        }
    }

    [Fact]
    public void ADisruptedEnemyStartsItsReloadAgain()
    {
        Play();
        GunPodCampaignAI pod = Find<GunPodCampaignAI>("GunPodCampaignAI");
        // Once the pod is visible, its first 0.6 s yields three shells or blasts, and by 1.5 s its
        // reload bar is 0.2 to 0.3 full.
        pod.SendMessage("OnBecameVisible");
        Engine.Run(0.6f);
        Assert.Equal(3, Shells());
        Engine.Run(0.9f);
        Assert.InRange(pod.time.fillAmount, 0.2f, 0.3f);
        // A disruption empties the bar within two frames, and the flag is consumed, reading false
        // again.
        TurnControl.Instance.enemyDisrupted = true;
        Engine.Step(2);
        Assert.True(pod.time.fillAmount < 0.05f);
        Assert.False(TurnControl.Instance.enemyDisrupted);
    }

    [Fact]
    public void AKilledEnemyPaysCoinsAndScoreAndABossEndsTheLevel()
    {
        Play();
        // A fixed seed makes the loot roll between min 0 and max 1 repeatable; with seed 1 it
        // drops a single flare.
        Random.InitState(1);
        HealthEnemyScript grunt = Scenes.Wire(Scenes.CampaignEnemy<HealthEnemyScript>(new Vector3(5, 0, 0)));
        grunt.coins = 40;
        grunt.score = 7;
        grunt.min = 0;
        grunt.max = 1;
        grunt.explosion = Resources.Load<GameObject>("Prefab/Explosions/TankExplosion");
        grunt.loot = Resources.Load<GameObject>("Prefab/Warheads/Flare");
        // Zero hp kills it within two frames: its 40 coins go to the level's earnings and its 7
        // points to the campaign score.
        grunt.hp = 0;
        Engine.Step(2);
        Assert.Equal(40, LevelStats.Instance.levelEarnings);
        Assert.Equal(7, GlobalControl.Instance.campaignScore);
        Assert.Single(Engine.Active<FlareScript>());

        HealthEnemyScriptC small = Scenes.CampaignEnemy<HealthEnemyScriptC>(new Vector3(2, 0, 0));
        small.tag = "CEnemy";
        small.explosion = grunt.explosion;
        // The huge blast at the small enemy's spot leaves its bar at 110/200, that is 0.55.
        Spawn("Prefab/Explosions/HugeExplosion", new Vector3(2, 0, 0));
        Engine.Step();
        Assert.Equal(110f / 200f, small.overHeadBar.fillAmount, 3);

        // Killing the level's EnemyCampaignAI ends the level: the score goes from 7 to 77,
        // earnings reach 140, and wealth ends at 240, the 140 earned plus the 100 bonus.
        GameObject.Find("EnemyCampaignAI").GetComponent<HealthEnemyScript>().hp = 0;
        Engine.Step(2);
        Assert.True(TurnControl.Instance.gameOver);
        Assert.Equal(new[] { 240, 77 }, new[] { GlobalControl.Instance.wealth, GlobalControl.Instance.campaignScore });
        // Save index 0 holds the wealth and index 33 the campaign score, which is also posted to
        // the leaderboard.
        Assert.Equal(new[] { 240, 77 }, GameSave.LoadGame().Where((v, i) => i == 0 || i == 33));
        Assert.Equal(77, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_PLACEHOLDER"]);
        Assert.Equal(new[] { "$140", "$100", "$240" }, new[] { TextOf("earnings"), TextOf("bonus"), TextOf("total") });
        // The level-complete panel shows 2.1 s after the level ends.
        Engine.Run(2.1f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void TheRewardedAdAddsAHundredOnlyWhenWatched()
    {
        Play();
        // With 60 earned and the level over, the results screen is up after 2.1 s.
        LevelStats.Instance.levelEarnings = 60;
        TurnControl.Instance.gameOver = true;
        Engine.Run(2.1f);
        int wealth = GlobalControl.Instance.wealth;
        // A skipped ad pays nothing but still disables the button; it is re-enabled by hand so a
        // finished ad can be tried, which adds 100 to wealth and to the shown total.
        Engine.AdResult = ShowResult.Skipped;
        Click("DoubleButton");
        Assert.Equal(wealth, GlobalControl.Instance.wealth);
        Assert.False(Find<Button>("DoubleButton").interactable);
        Find<Button>("DoubleButton").interactable = true;
        Engine.AdResult = ShowResult.Finished;
        Click("DoubleButton");
        Assert.Equal(wealth + 100, GlobalControl.Instance.wealth);
        Assert.Equal("$260", TextOf("total"));
    }

    [Fact]
    public void ALostLevelKeepsItsEarnings()
    {
        // Dying keeps what was earned: 500 plus 75 makes 575, shown on the death screen and kept
        // through a restart.
        Play(() => GlobalControl.Instance.wealth = 500);
        LevelStats.Instance.levelEarnings = 75;
        health.hp = 0;
        Engine.Step(3);
        Assert.True(Shown("DeathScreen"));
        Assert.Equal("$75", TextOf("earningsText"));
        Assert.Equal(575, GlobalControl.Instance.wealth);
        Restart();
        Assert.Equal(575, GlobalControl.Instance.wealth);
    }

    [Fact]
    public void TheFinaleEndsTheGame()
    {
        Play();
        EndCampaign finale = Scenes.Make("Finale").AddComponent<EndCampaign>();
        // The finale sets off three tank explosions within its first second and ends the level
        // after 1 s but by 2.1 s.
        finale.tankExplosion = Resources.Load<GameObject>("Prefab/Explosions/TankExplosion");
        Engine.Run(1);
        Assert.Equal(3, Engine.Active<DestroyExplosion>().Count(d => d.name == "TankExplosion(Clone)"));
        Assert.False(TurnControl.Instance.gameOver);
        Engine.Run(1.1f);
        Assert.True(TurnControl.Instance.gameOver);
    }

    [Fact]
    public void HazardsAndPickupsActOnThePlayer()
    {
        Play();
        GameObject boom = Resources.Load<GameObject>("Prefab/Explosions/TankExplosion");
        GameObject mine = GameObject.Find("Mine"), crate = GameObject.Find("HealthCrate(Clone)");
        // Two frames with nothing nearby leave the player at the full 200.
        Engine.Step(2);
        Assert.Equal(200f, health.hp);
        // A mine half a unit away deals 25 and is destroyed; a destroyed Unity object reads as
        // false.
        mine.transform.position = player.transform.position + new Vector3(0.5f, 0, 0);
        Engine.Step(2);
        Assert.Equal(175f, health.hp);
        Assert.False(mine);
        // The health crate restores the 25 lost, back to 200, and is used up.
        crate.transform.position = player.transform.position;
        Engine.Step(2);
        Assert.Equal(200f, health.hp);
        Assert.False(crate);

        GameObject spout = Scenes.Make("FireSpout");
        AudioSource whoosh = spout.AddComponent<AudioSource>();
        ParticleSystem fire = spout.AddComponent<ParticleSystem>();
        spout.AddComponent<FireSpout>().clip = new AudioClip { name = "whoosh" };
        spout.AddComponent<FireSpoutDamage>();
        Engine.Step();
        // The spout plays its clip on its first frame, and ten particle hits cost 4 HP, 0.4 each.
        Assert.Equal("whoosh", whoosh.played.Single().name);
        Engine.DeliverParticleHits(fire, player, 10);
        Assert.Equal(196f, health.hp, 3);
        // The flame is off by 5.1 s and back on 3.6 s after that.
        Engine.Run(5.1f);
        Assert.False(fire.emission.enabled);
        Engine.Run(3.6f);
        Assert.True(fire.emission.enabled);

        GameObject laser = Scenes.Make("Laser");
        LaserTripDamage trip = laser.AddComponent<LaserTripDamage>();
        // Damage 2 for each of 3 laser hits takes 196 to 190; the player entering the laser
        // control's trigger then removes the laser.
        trip.damage = 2;
        laser.AddComponent<ParticleSystem>();
        LaserControlScript control = Scenes.Make("LaserControl").AddComponent<LaserControlScript>();
        control.mineExplosion = boom;
        control.laser = laser;
        Engine.Step();
        Engine.DeliverParticleHits(laser.GetComponent<ParticleSystem>(), player, 3);
        Assert.Equal(190f, health.hp, 3);
        control.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Engine.Step();
        Assert.False(laser);

        GameObject bridge = Scenes.Make("DrawBridge");
        bridge.AddComponent<AudioSource>();
        DrawBridgeControl drawBridge = bridge.AddComponent<DrawBridgeControl>();
        drawBridge.pivot = Scenes.Make("Pivot");
        GateControlScript gate = Scenes.Make("Gate").AddComponent<GateControlScript>();
        gate.mineExplosion = boom;
        gate.drawBridge = bridge;
        Engine.Step();
        // The bridge starts at 270 degrees; the gate's trigger brings it to 0 within 90 frames,
        // and the gate is removed.
        Assert.Equal(270f, drawBridge.pivot.transform.eulerAngles.z, 2);
        gate.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Engine.Step(90);
        Assert.Equal(0f, drawBridge.pivot.transform.eulerAngles.z, 2);
        Assert.False(gate);

        WaterScript water = Scenes.Make("WaterControl").AddComponent<WaterScript>();
        // At speed 0.5, three frames leave the water at x 0.5, moving from its start toward the
        // end at x 1.
        water.speed = 0.5f;
        water.water = Scenes.Make("Water");
        water.waterStart = Scenes.Make("WaterStart");
        water.waterEnd = Scenes.Make("WaterEnd");
        water.waterEnd.transform.position = new Vector3(1, 0, 0);
        Engine.Step(3);
        Assert.Equal(0.5f, water.water.transform.position.x, 3);
        WarningLight light = Scenes.Make("Warning").AddComponent<WarningLight>();
        light.warningLight = Scenes.Make("Light");
        Engine.Step(3);
        // The warning light turns 3 degrees over three frames.
        Assert.Equal(3f, light.warningLight.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void TheTutorialStepsThroughItsTargets()
    {
        Load(0);
        // Step two's panel stays hidden until the first tutorial enemy dies.
        Click("TutorialYesButton");
        Click("StepOneButton");
        Engine.Step();
        Assert.False(Shown("StepTwo"));
        GameObject.Find("TutorialEnemy(Clone)").GetComponent<HealthEnemyScript>().hp = 0;
        Engine.Step(2);
        Assert.True(Shown("StepTwo"));

        Click("StepThreeButton");
        // Step three hands out 2 Advanced Shells and 2 rockets; two frames later the inventory has
        // 3 entries.
        Assert.Equal(new[] { 2, 2 }, new[] { PlayerControl.Instance.weapon["02-Advanced-Shell"], PlayerControl.Instance.weapon["03-rocket"] });
        Engine.Step(2);
        Assert.Equal(3, Find<Transform>("Inventory").childCount);
        // Firing locks the player's controls for about 3 s.
        Click("FireButton");
        Engine.Step();
        Assert.False(Find<CanvasGroup>("PlayerOneControls").interactable);
        Engine.Run(3.1f);
        Assert.True(Find<CanvasGroup>("PlayerOneControls").interactable);
        GameObject.Find("TutorialEnemy2(Clone)").GetComponent<HealthEnemyScript>().hp = 0;
        Engine.Step(2);
        // Kills in the tutorial add no campaign score.
        Assert.Equal(0, GlobalControl.Instance.campaignScore);
        Click("FinishButton");
        Assert.NotNull(GameObject.Find("GoogleText"));
    }

    [Fact]
    public void MovingEnemiesCloseInBarrelsAimAndTheFinalBossFalls()
    {
        Play();
        LavaEnemyAI lava = Scenes.CampaignEnemy<LavaEnemyAI>(new Vector3(0, 0, 0));
        Engine.Step();
        lava.SendMessage("OnBecameVisible");
        Engine.Step();
        // Once visible, the lava enemy moves to the left.
        Assert.True(lava.GetComponent<Rigidbody2D>().velocity.x < 0);

        GameObject pod = Scenes.Make("GunPod");
        pod.transform.position = new Vector3(-10, 5.5f, 0);
        EnemyGunPodBarrelC podBarrel = pod.AddComponent<EnemyGunPodBarrelC>();
        podBarrel.barrel = pod;
        EnemyCampaignBarrel campaignBarrel = Scenes.CampaignEnemy<EnemyCampaignBarrel>(new Vector3(5, 0, 0));
        campaignBarrel.sightStart.transform.position = new Vector3(2, 0, 0);
        campaignBarrel.sightEnd.transform.position = new Vector3(-12, 0, 0);
        // With playerTurn at 2, the pod barrel at (-10, 5.5) ends at 270 degrees, and the campaign
        // barrel, sighting from (2, 0) to (-12, 0), sets the enemy angle to 165.47.
        TurnControl.Instance.playerTurn = 2;
        Scenes.Make("HealthCanvas", lava.transform).AddComponent<EnemyHealthCanvas>();
        // The health canvas stays level at 0 degrees while its enemy is tilted 20.
        lava.transform.rotation = Quaternion.Euler(0, 0, 20);
        Engine.Step(3);
        Assert.Equal(270f, pod.transform.eulerAngles.z, 1);
        Assert.Equal(165.47f, TurnControl.Instance.enemyAngle, 2);
        Assert.Equal(0f, lava.transform.Find("HealthCanvas").eulerAngles.z, 2);

        FinalBossScript boss = Scenes.CampaignEnemy<FinalBossScript>(new Vector3(3, 0, 0));
        Engine.Step();
        // State 3 destroys the final boss within two frames and leaves its death effect behind.
        boss.finalBossState = 3;
        Engine.Step(2);
        Assert.False(boss);
        Assert.NotNull(GameObject.Find("finalBossDeath(Clone)"));
    }

    [Fact]
    public void TheRestarterReloadsTheLevel()
    {
        Play();
        GameObject restarter = Scenes.Make("Restarter");
        restarter.AddComponent<UnityStandardAssets._2D.Restarter>();
        Scenes.Make("Marker");
        // The standard-asset Restarter reacts to the Player tag, so the player is retagged; the
        // marker's absence shows the scene was reloaded, with a fresh Player One in it.
        player.tag = "Player";
        restarter.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Null(GameObject.Find("Marker"));
        Assert.NotNull(GameObject.FindWithTag("Player One"));
    }
}
