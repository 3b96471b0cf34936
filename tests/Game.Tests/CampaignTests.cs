// Issue 9: campaign battles in real time, hazards and pickups, the level's end, the rewarded ad
// and the tutorial.
using System;
using System.Linq;
using System.Reflection;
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
    const int CampaignScene = 7;
    HealthScript health;

    /// <summary>A campaign level: the player's tank already in place with the add-on, repair
    /// and reload controls, the level's stats and end panels.</summary>
    static void Level()
    {
        TurnControl turn = Scenes.Make("TurnControl").AddComponent<TurnControl>();
        turn.campaign = true;
        CanvasGroup controls = Scenes.Panel("PlayerOneControls", true);
        turn.gameObject.AddComponent<PlayerTurnControlScriptC>();
        Scenes.Battlefield();
        Scenes.Hud(false, controls);
        GameObject tank = Object.Instantiate(Scenes.PlayerTank(), new Vector3(-10, 0, 0), Quaternion.identity);
        tank.GetComponent<HealthScript>().deathScreen = Scenes.Panel("DeathScreen").gameObject;
        LevelStart start = Scenes.Make("LevelStart").AddComponent<LevelStart>();
        start.player = tank;
        start.showTank = Scenes.Make("ShowTank").AddComponent<Image>();
        Scenes.Make("ShowDecal", start.showTank.transform).AddComponent<Image>();
        InGameInventoryCampaign inventory = Scenes.WeaponPicker(typeof(InGameInventoryCampaign), typeof(ButtonActiveScript));
        inventory.tank = tank;
        Scenes.ButtonTo("InventoryButton", inventory.SetupInventory);

        AddOnBtn addOn = Scenes.Wire(Scenes.ButtonTo("AddOnButton").gameObject.AddComponent<AddOnBtn>());
        addOn.gameObject.AddComponent<Image>();
        addOn.playerTurnControl = turn.gameObject;
        addOn.flareEmitter = tank.transform.Find("FlareLaunch").gameObject;
        addOn.bulletEmitter = tank.transform.Find("BarrelPivot").Find("Barrel").Find("Gun").gameObject;
        addOn.flare = Resources.Load<GameObject>("Prefab/Warheads/Flare");
        addOn.laserGuide = Resources.Load<GameObject>("Prefab/Warheads/LaserGuide");
        HealthBtn repair = Scenes.Wire(Scenes.ButtonTo("RepairButton").gameObject.AddComponent<HealthBtn>());
        repair.gameObject.AddComponent<Image>();
        repair.GetComponent<Button>().onClick.AddListener(repair.UseRepairKit);

        GameObject end = Scenes.Make("LevelEnd");
        LevelStats stats = Scenes.Wire(end.AddComponent<LevelStats>());
        stats.player = tank;
        end.AddComponent<LevelEnd>().levelComplete = Scenes.Panel("LevelComplete").gameObject;
        Scenes.Wire(end.AddComponent<DeathStats>());
        DoubleEarnings ad = end.AddComponent<DoubleEarnings>();
        ad.reward = Scenes.ButtonTo("DoubleButton", ad.ShowRewardedVideo).gameObject;
        ad.total = GameObject.Find("total").GetComponent<Text>();
    }

    public CampaignTests() { Engine.RegisterScene(CampaignScene, "Level", Level); }

    void Play(Action before = null)
    {
        Load(0);
        before?.Invoke();
        Load(CampaignScene);
        player = GameObject.FindWithTag("Player One");
        health = player.GetComponent<HealthScript>();
        Engine.Run(1.1f);
    }

    /// <summary>An enemy on the Player layer with the given script, its inspector fields set:
    /// emitters and barrels are its children, shells the basic shell.</summary>
    static T Enemy<T>(Vector3 at) where T : MonoBehaviour
    {
        GameObject enemy = Scenes.Make(typeof(T).Name);
        enemy.SetActive(false);
        enemy.tag = "Enemy";
        enemy.layer = LayerMask.NameToLayer("Player");
        enemy.transform.position = at;
        enemy.AddComponent<Rigidbody2D>().mass = 10;
        enemy.AddComponent<Collider2D>().size = new Vector2(2, 2);
        T script = enemy.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(GameObject) && f.Name == "shell") f.SetValue(script, Resources.Load<GameObject>("Prefab/Weapons/01-Basic Shell"));
            else if (f.FieldType == typeof(GameObject))
            {
                GameObject part = Scenes.Make(f.Name, enemy.transform);
                part.transform.localPosition = new Vector3(-1.5f, 0.5f, 0);
                part.transform.rotation = Quaternion.Euler(0, 0, 150);
                f.SetValue(script, part);
            }
            else if (f.FieldType == typeof(Image)) f.SetValue(script, Scenes.Make(f.Name, enemy.transform).AddComponent<Image>());
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, enemy.AddComponent<AudioSource>());
            else if (f.FieldType == typeof(ParticleSystem)) f.SetValue(script, enemy.AddComponent<ParticleSystem>());
            else if (f.Name == "shootTime") f.SetValue(script, 2f);
            else if (f.Name == "max" || f.Name == "min") f.SetValue(script, 10f);
            else if (f.Name == "range") f.SetValue(script, 30f);
        }
        FieldInfo barrel = typeof(T).GetField("barrel");
        if (barrel != null && typeof(T) != typeof(LavaEnemyAI))
        {
            EnemyBarrelC aim = ((GameObject)barrel.GetValue(script)).AddComponent<EnemyBarrelC>();
            aim.barrel = aim.gameObject;
            aim.sightStart = Scenes.Make("SightStart", enemy.transform);
            aim.sightEnd = Scenes.Make("SightEnd", enemy.transform);
            aim.sightStart.transform.localPosition = new Vector3(-2, 2, 0);
            aim.sightEnd.transform.localPosition = new Vector3(-6, 4, 0);
        }
        enemy.SetActive(true);
        return script;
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
        Assert.Equal("03-Green-Tank", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("03-Green-Tank", Find<Image>("ShowTank").sprite.name);
        Assert.Equal(200f, health.hp);
        Click("InventoryButton");
        Assert.Equal(2, PlayerControl.Instance.weapon["03-rocket"]);
        Engine.Step();
        Click("Weapon Button2");
        Click("FireButton");
        Assert.Equal(1, GlobalControl.Instance.weaponinv["03-rocket"]);
        Assert.Equal(1, PlayerControl.Instance.weapon["03-rocket"]);
    }

    [Fact]
    public void TheFireButtonWaitsForTheReloadWhichHasteHalvesAndAHitRestarts()
    {
        Play();
        Click("FireButton");
        Engine.Step();
        Assert.False(Find<Button>("FireButton").interactable);
        Engine.Run(4.9f);
        Assert.False(Find<Button>("FireButton").interactable);
        Engine.Run(0.2f);
        Assert.True(Find<Button>("FireButton").interactable);

        TurnControl.Instance.gameObject.GetComponent<PlayerTurnControlScriptC>().haste = true;
        Click("FireButton");
        Engine.Run(2.6f);
        Assert.True(Find<Button>("FireButton").interactable);
        Engine.Run(3);
        Click("FireButton");
        Engine.Run(4);
        ExplosionDamage freeze = Spawn("Prefab/Explosions/SmallExplosion", player.transform.position).GetComponent<ExplosionDamage>();
        freeze.disrupt = true;
        Engine.Run(4.9f);
        Assert.False(Find<Button>("FireButton").interactable);
        Assert.True(player.GetComponent<MoveTank>().disrupted);
        Engine.Run(0.2f);
        Assert.True(Find<Button>("FireButton").interactable);
    }

    [Fact]
    public void TheEquippedAddOnAndRepairKitsWorkAndDeathShowsTheDeathScreen()
    {
        Play(() =>
        {
            GlobalControl.Instance.attachment = 4;
            GlobalControl.Instance.healthInv = 1;
        });
        Engine.Step();
        Click("AddOnButton");
        Assert.True(health.stealth);
        Assert.False(Find<Button>("AddOnButton").interactable);
        Engine.Run(5.1f);
        Assert.False(health.stealth);

        health.hp = 120;
        Click("RepairButton");
        Assert.Equal(170f, health.hp);
        Assert.Equal(0, GlobalControl.Instance.healthInv);
        Engine.Step();
        Assert.False(Find<Button>("RepairButton").interactable);

        health.hp = 0;
        Engine.Step();
        Assert.True(Shown("DeathScreen"));
        Assert.True(TurnControl.Instance.gameOverDeath);
        Assert.Equal(0, PlayerControl.Instance.winner);
    }

    [Fact]
    public void EnemiesFireOnTheirCooldownsButNotAtAStealthedPlayer()
    {
        Play();
        Type[] kinds = { typeof(APCCampaignAI), typeof(EnemyCampaignAI), typeof(EnemyBossCampaignAI), typeof(FidgetAI), typeof(GunPodCampaignAI),
            typeof(GunPodRedCampaignAI), typeof(RangedEnemyCampaignAI), typeof(SmallMortorCampaignAI), typeof(MovingMiniBossAI) };
        foreach (Type kind in kinds)
        {
            MonoBehaviour enemy = (MonoBehaviour)typeof(CampaignTests).GetMethod("Enemy", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(kind).Invoke(null, new object[] { new Vector3(10, 0, 0) });
            health.stealth = true;
            Engine.Step();
            enemy.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
            Engine.Run(4);
            // The ranged enemy has no stealth check.
            Assert.True(Shells() == 0 || kind == typeof(RangedEnemyCampaignAI), kind.Name + " fired at a stealthed player");
            health.stealth = false;
            Engine.Run(4);
            Assert.True(Shells() > 0, kind.Name + " did not fire");
            Object.Destroy(enemy.gameObject);
            Engine.Run(3);
            foreach (ExplosionDamage blast in Engine.Active<ExplosionDamage>()) Object.Destroy(blast.gameObject);
            Engine.Step();
        }
    }

    [Fact]
    public void ADisruptedEnemyStartsItsReloadAgain()
    {
        Play();
        GunPodCampaignAI pod = Enemy<GunPodCampaignAI>(new Vector3(10, 0, 0));
        Engine.Step();
        pod.SendMessage("OnBecameVisible");
        Engine.Run(0.6f);
        Assert.Equal(3, Shells());
        Engine.Run(0.9f);
        Assert.InRange(pod.time.fillAmount, 0.7f, 0.8f);
        TurnControl.Instance.enemyDisrupted = true;
        Engine.Step(2);
        Assert.True(pod.time.fillAmount < 0.05f);
        Assert.False(TurnControl.Instance.enemyDisrupted);
    }

    [Fact]
    public void AKilledEnemyPaysCoinsAndScoreAndABossEndsTheLevel()
    {
        Play();
        Random.InitState(1);
        HealthEnemyScript grunt = Scenes.Wire(Enemy<HealthEnemyScript>(new Vector3(5, 0, 0)));
        grunt.coins = 40;
        grunt.score = 7;
        grunt.min = 0;
        grunt.max = 1;
        grunt.explosion = Resources.Load<GameObject>("Prefab/Explosions/TankExplosion");
        grunt.loot = Resources.Load<GameObject>("Prefab/Warheads/Flare");
        grunt.hp = 0;
        Engine.Step(2);
        Assert.Equal(40, LevelStats.Instance.levelEarnings);
        Assert.Equal(7, GlobalControl.Instance.campaignScore);
        Assert.Single(Engine.Active<FlareScript>());

        HealthEnemyScriptC small = Enemy<HealthEnemyScriptC>(new Vector3(6, 0, 0));
        small.tag = "CEnemy";
        small.explosion = grunt.explosion;
        Spawn("Prefab/Explosions/HugeExplosion", new Vector3(6, 0, 0));
        Engine.Step();
        Assert.Equal(110f / 200f, small.overHeadBar.fillAmount, 3);

        HealthEnemyScript boss = Scenes.Wire(Enemy<HealthEnemyScript>(new Vector3(8, 0, 0)));
        boss.boss = true;
        boss.coins = 100;
        boss.explosion = boss.tankExplosion = grunt.explosion;
        boss.player = grunt.explosion;
        boss.hp = 0;
        Engine.Step(2);
        Assert.True(TurnControl.Instance.gameOver);
        Assert.Equal(new[] { 240, 57 }, new[] { GlobalControl.Instance.wealth, GlobalControl.Instance.campaignScore });
        Assert.Equal(new[] { 240, 57 }, GameSave.LoadGame().Where((v, i) => i == 0 || i == 33));
        Assert.Equal(57, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID_PLACEHOLDER"]);
        Assert.Equal(new[] { "$140", "$100", "$240" }, new[] { TextOf("earnings"), TextOf("bonus"), TextOf("total") });
        Engine.Run(2.1f);
        Assert.True(Shown("LevelComplete"));
    }

    [Fact]
    public void TheRewardedAdAddsAHundredOnlyWhenWatched()
    {
        Play();
        LevelStats.Instance.levelEarnings = 60;
        TurnControl.Instance.gameOver = true;
        Engine.Step();
        int wealth = GlobalControl.Instance.wealth;
        Engine.AdResult = ShowResult.Skipped;
        Click("DoubleButton");
        Assert.Equal(wealth, GlobalControl.Instance.wealth);
        Assert.False(Find<Button>("DoubleButton").interactable);
        Find<Button>("DoubleButton").interactable = true;
        Engine.AdResult = ShowResult.Finished;
        Click("DoubleButton");
        Assert.Equal(wealth + 100, GlobalControl.Instance.wealth);
        Assert.Equal("$260", TextOf("total"));
        Assert.Equal(2, Engine.AdsShown);
    }

    [Fact]
    public void ALostLevelKeepsItsEarnings()
    {
        Play(() => GlobalControl.Instance.wealth = 500);
        LevelStats.Instance.levelEarnings = 75;
        health.hp = 0;
        Engine.Step(3);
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
        MineScript mine = Scenes.Make("Mine").AddComponent<MineScript>();
        mine.mineExplosion = boom;
        mine.transform.position = player.transform.position + new Vector3(0.5f, 0, 0);
        HealthCrate crate = Scenes.Make("Crate").AddComponent<HealthCrate>();
        crate.healthExplosion = boom;
        crate.healAmount = 50;
        crate.transform.position = new Vector3(20, 0, 0);
        Engine.Step(2);
        Assert.Equal(175f, health.hp);
        Assert.False(mine);
        crate.transform.position = player.transform.position;
        Engine.Step(2);
        Assert.Equal(200f, health.hp);
        Assert.False(crate);

        GameObject spout = Scenes.Make("FireSpout");
        spout.AddComponent<AudioSource>();
        ParticleSystem fire = spout.AddComponent<ParticleSystem>();
        spout.AddComponent<FireSpout>().clip = new AudioClip { name = "whoosh" };
        spout.AddComponent<FireSpoutDamage>();
        Engine.Step();
        Assert.True(fire.emission.enabled);
        Engine.DeliverParticleHits(fire, player, 10);
        Assert.Equal(196f, health.hp, 3);
        Engine.Run(5.1f);
        Assert.False(fire.emission.enabled);
        Engine.Run(3.6f);
        Assert.True(fire.emission.enabled);

        GameObject laser = Scenes.Make("Laser");
        LaserTripDamage trip = laser.AddComponent<LaserTripDamage>();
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
        Assert.Equal(270f, drawBridge.pivot.transform.eulerAngles.z, 2);
        gate.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Engine.Step(90);
        Assert.Equal(0f, drawBridge.pivot.transform.eulerAngles.z, 2);
        Assert.False(gate);

        WaterScript water = Scenes.Make("WaterControl").AddComponent<WaterScript>();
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
        Assert.Equal(3f, light.warningLight.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void TheTutorialStepsThroughItsTargets()
    {
        Play();
        GameObject target = Scenes.Make("TutorialEnemy");
        target.tag = "Enemy";
        HealthEnemyScript targetHealth = target.AddComponent<HealthEnemyScript>();
        targetHealth.tutorial = true;
        targetHealth.overHeadBar = Scenes.Make("Bar", target.transform).AddComponent<Image>();
        targetHealth.explosion = Resources.Load<GameObject>("Prefab/Explosions/TankExplosion");
        GameObject target2 = Object.Instantiate(target);
        target2.name = "TutorialEnemy2";
        Engine.AsPrefab(target);
        Engine.AsPrefab(target2);
        Scenes.Make("CurrentWeaponT").AddComponent<Image>();
        Scenes.Label("WeaponAmountT");
        GameObject picker = Scenes.WeaponPicker(typeof(InGameInventoryVSComp), typeof(ButtonActiveScript), "T").gameObject;
        TutorialControl tutorial = Scenes.Make("Tutorial").AddComponent<TutorialControl>();
        tutorial.inv = picker;
        tutorial.spawn = Scenes.Make("TutorialSpawn");
        tutorial.enemyCannon = target;
        tutorial.enemyCannon2 = target2;
        tutorial.stepTwoDialog = Scenes.Panel("StepTwo");
        tutorial.stepFourDialog = Scenes.Panel("StepFour");
        tutorial.playerPanel = Scenes.Panel("PlayerPanel", true);
        Engine.Step();
        tutorial.StepOne();
        Engine.Step();
        Assert.False(Shown("StepTwo"));
        GameObject.Find("TutorialEnemy(Clone)").GetComponent<HealthEnemyScript>().hp = 0;
        Engine.Step(2);
        Assert.True(Shown("StepTwo"));
        Assert.Equal(0, LevelStats.Instance.levelEarnings);

        tutorial.StepThree();
        Assert.Equal(new[] { 2, 2 }, new[] { PlayerControl.Instance.weapon["02-Advanced-Shell"], PlayerControl.Instance.weapon["03-rocket"] });
        Assert.NotNull(GameObject.Find("TutorialEnemy2(Clone)"));
        Engine.Step(2);
        Assert.Equal(3, Find<Transform>("InventoryT").childCount);
        tutorial.FireButton();
        Engine.Step();
        Assert.False(Find<CanvasGroup>("PlayerPanel").interactable);
        Engine.Run(3.1f);
        Assert.True(Find<CanvasGroup>("PlayerPanel").interactable);
    }

    [Fact]
    public void MovingEnemiesCloseInBarrelsAimAndTheFinalBossFalls()
    {
        Play();
        LavaEnemyAI lava = Enemy<LavaEnemyAI>(new Vector3(0, 0, 0));
        Engine.Step();
        lava.SendMessage("OnBecameVisible");
        Engine.Step();
        Assert.True(lava.GetComponent<Rigidbody2D>().velocity.x < 0);

        GameObject pod = Scenes.Make("GunPod");
        pod.transform.position = new Vector3(-10, 5.5f, 0);
        EnemyGunPodBarrelC podBarrel = pod.AddComponent<EnemyGunPodBarrelC>();
        podBarrel.barrel = pod;
        EnemyCampaignBarrel campaignBarrel = Enemy<EnemyCampaignBarrel>(new Vector3(5, 0, 0));
        campaignBarrel.sightStart.transform.position = new Vector3(2, 0, 0);
        campaignBarrel.sightEnd.transform.position = new Vector3(-12, 0, 0);
        TurnControl.Instance.playerTurn = 2;
        Scenes.Make("HealthCanvas", lava.transform).AddComponent<EnemyHealthCanvas>();
        lava.transform.rotation = Quaternion.Euler(0, 0, 20);
        Engine.Step(3);
        Assert.Equal(270f, pod.transform.eulerAngles.z, 1);
        Assert.Equal(165.47f, TurnControl.Instance.enemyAngle, 2);
        Assert.Equal(0f, lava.transform.Find("HealthCanvas").eulerAngles.z, 2);

        FinalBossScript boss = Enemy<FinalBossScript>(new Vector3(3, 0, 0));
        Engine.Step();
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
        player.tag = "Player";
        restarter.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Null(GameObject.Find("Marker"));
        Assert.NotNull(GameObject.FindWithTag("Player One"));
    }
}
