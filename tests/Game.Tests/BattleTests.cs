// Aiming, moving, firing, shells, explosions and damage, in the battle against the
// computer as the example builds it.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A match with the host's shell flight (tanks stay where the test puts them, and
/// enemies fire once the test shows them).</summary>
public abstract class MatchTest : GameTest
{
    /// <summary>
    /// Both are set by StartMatch from the "Player One" and "Enemy" tags, so tests that skip
    /// StartMatch must not use them.
    /// </summary>
    protected GameObject player, enemy;

    /// <summary>
    /// Installs the shell flight as the engine's physics step for every test in the class. Dispose
    /// removes it so the static hook does not carry over into other test classes.
    /// </summary>
    protected MatchTest() { Engine.Physics = Flight.MoveShells; }

    public override void Dispose()
    {
        // The hook is cleared before the base teardown runs.
        Engine.Physics = null;
        base.Dispose();
    }

    /// <summary>From the menu to a started match, with the given ammo bought.</summary>
    protected void StartMatch(params (string weapon, int rounds)[] ammo)
    {
        // Goes from the menu scene to the computer opponent on easy. The ammo is written into the
        // weapon dictionary before Start is clicked, so the purchase is in place when the match
        // begins.
        Load(0);
        Click("VsComputerButton");
        Click("EasyButton");
        // Each entry overwrites the count for that weapon name rather than adding to it.
        foreach (var a in ammo) PlayerControl.Instance.weapon[a.weapon] = a.rounds;
        Click("StartButton");
        // Lets 1.2 seconds of play pass before the tanks are looked up by tag.
        Engine.Run(1.2f);
        player = GameObject.FindWithTag("Player One");
        enemy = GameObject.FindWithTag("Enemy");
    }

    /// <summary>
    /// Goes through the Slider setter, which clamps to its range and fires onValueChanged only when
    /// the clamped value differs from the current one. A value that is already set therefore
    /// triggers no listener.
    /// </summary>
    protected static void Set(string slider, float value) { Find<Slider>(slider).value = value; }

    protected static GameObject Spawn(string prefab, Vector3 at)
    {
        // The copy is named after the prefab with "(Clone)" added, which later lookups such as
        // "03-rocket(Clone)" depend on.
        return Object.Instantiate(Resources.Load<GameObject>(prefab), at, Quaternion.identity);
    }

}

public class BattleTests : MatchTest
{
    [Fact]
    public void TheBarrelFollowsItsSliderAndTheTankDrivesWhileGrounded()
    {
        StartMatch();
        // The effects volume is stored before any frame runs and is expected on the tank's
        // AudioSource while it drives.
        PlayerPrefs.SetFloat("FXVol", 0.3f);
        Set("Barrel Angle", 30);
        Click("PowerUp");
        Click("PowerUp");
        Click("PowerDown");
        // Two ups and one down must leave the power text at "101".
        Assert.Equal("101", TextOf("PowerText"));
        Engine.SetAxis("Horizontal", 1);
        Engine.Step(2);
        Assert.Equal(30f, player.transform.Find("BarrelPivot").eulerAngles.z, 3);
        Assert.Equal(30f, TurnControl.Instance.p1BarrelAngle);
        Assert.Equal(30f, PlayerControl.Instance.barrelAngle.eulerAngles.z, 3);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // Expects exactly one frame of a 2700 force. AddForce in Force mode adds force / mass ×
        // deltaTime.
        Assert.Equal(2700 * Engine.FrameTime / body.mass, body.velocity.x, 2);
        Assert.Equal(0.3f, player.GetComponent<AudioSource>().volume);
        Assert.True(player.transform.Find("Tracks").GetComponent<Animator>().bools["Moving"]);
        Assert.Equal(new Vector2(0, -0.3f), body.centerOfMass);

        // Once disrupted, the drive force drops to 1500. The velocity is zeroed one frame later so
        // the next assert sees a single frame's push.
        player.GetComponent<MoveTank>().disrupted = true;
        Engine.Step();
        body.velocity = Vector2.zero;
        Engine.Step();
        Assert.Equal(1500 * Engine.FrameTime / body.mass, body.velocity.x, 2);
        // After leaving the ground trigger, the velocity must stay at one frame's 1500 push, so no
        // force is added while airborne.
        player.SendMessage("OnTriggerExit2D", GameObject.Find("Ground").GetComponent<Collider2D>());
        Engine.Step();
        Assert.Equal(1500 * Engine.FrameTime / body.mass, body.velocity.x, 2);
        Engine.SetAxis("Horizontal", 0);
        // With the axis back at 0 and the tank grounded again, the driving sound must be silenced.
        player.SendMessage("OnTriggerEnter2D", GameObject.Find("Ground").GetComponent<Collider2D>());
        Engine.Step();
        Assert.Equal(0f, player.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TheCameraFollowsThePlayerBetweenItsMarkers()
    {
        StartMatch();
        CameraFollow follow = Scenes.Make("Main Camera").AddComponent<CameraFollow>();
        follow.transform.position = new Vector3(0, 5, -10);
        follow.cameraStart = Scenes.Make("CameraStart");
        // The markers are placed before the first step, so the follower's first frame already sees
        // them.
        follow.cameraEnd = Scenes.Make("CameraEnd");
        follow.cameraEnd.transform.position = new Vector3(5, 0, 0);
        follow.cameraStart.transform.position = new Vector3(-12, 0, 0);
        Engine.Step();
        player.transform.position = new Vector3(-8, 0, 0);
        Engine.Step();
        // With the player at x -8 and then at x 8, the camera must sit at x 2 both times, with its
        // y and z unchanged.
        Assert.Equal(new Vector3(2, 5, -10), follow.transform.position);
        player.transform.position = new Vector3(8, 0, 0);
        Engine.Step();
        Assert.Equal(new Vector3(2, 5, -10), follow.transform.position);
    }

    [Fact]
    public void FiringSpendsARoundAndFallsBackToTheBasicShell()
    {
        StartMatch(("03-rocket", 2));
        // The second weapon button selects the rocket that was bought.
        Click("Weapon Button2");
        Assert.Equal("03-rocket", PlayerControl.Instance.weaponName);
        Set("PowerSlider", 106);
        Click("FireButton");
        Assert.Equal("1", TextOf("WeaponAmount"));
        Assert.Equal(3, TurnControl.Instance.p1FiredWeapon);
        Assert.True(TurnControl.Instance.playerOneFired);
        Assert.Equal("shot", Find<AudioSource>("SoundFXManager").played.Last().name);
        Rigidbody2D shell = GameObject.Find("03-rocket(Clone)").GetComponent<Rigidbody2D>();
        // The shell's horizontal speed must be 10·cos 45°, about 7.071.
        Assert.Equal(10f * Mathf.Cos(45 * Mathf.Deg2Rad), shell.velocity.x, 3);

        // Sixteen seconds pass before each next shot.
        Engine.Run(16);
        Click("FireButton");
        // The second shot spends the last rocket, and the selection falls back to weapon id 1.
        Assert.Equal(0, PlayerControl.Instance.weapon["03-rocket"]);
        Assert.Equal(1, PlayerControl.Instance.weaponId);
        Engine.Run(16);
        Click("FireButton");
        // With no rockets left, the fired weapon is the basic one (1), and the count stays at 0
        // rather than going negative.
        Assert.Equal(1, TurnControl.Instance.p1FiredWeapon);
        Assert.Equal(0, PlayerControl.Instance.weapon["03-rocket"]);
    }

    [Fact]
    public void RainOfFireSendsAVolleyAndTurnsTheEmitterBack()
    {
        StartMatch(("05-RainOfFireShell", 1));
        // The weapon is selected by setting name and id directly, not through a button.
        PlayerControl.Instance.weaponName = "05-RainOfFireShell";
        PlayerControl.Instance.weaponId = 6;
        Transform gun = player.transform.Find("BarrelPivot").Find("Barrel").Find("Gun");
        Vector3 aim = gun.eulerAngles;
        // The last round still fires the whole volley, each shot 10 degrees above the one before.
        Click("FireButton");
        Engine.Run(0.45f);
        // At 0.45 s the gun must stand 40 degrees above its aim about z, with x unchanged. By 0.6
        // s six missiles exist and the gun is back at its starting angles.
        Assert.Equal(aim.x, gun.eulerAngles.x, 2);
        Assert.Equal(aim.z + 40, gun.eulerAngles.z, 2);
        Engine.Run(0.15f);
        Assert.Equal(6, Engine.Active<StandardMissileScript>().Length);
        Assert.Equal(aim, gun.eulerAngles);
        // Out of rounds, the basic shell goes alone.
        Engine.Run(16);
        Click("FireButton");
        Engine.Run(0.6f);
        Assert.Single(Engine.Active<StandardMissileScript>());
    }

    [Fact]
    public void AShellExplodesWhereItLandsAndTheBlastDamagesByDistance()
    {
        StartMatch();
        Set("PowerSlider", 130);
        Click("FireButton");
        Engine.Run(3);
        ExplosionDamage blast = Engine.Active<ExplosionDamage>().Single();
        // A 130 power shot must burst between x 9 and 11.5 and leave the enemy at 180 hp.
        Assert.InRange(blast.transform.position.x, 9f, 11.5f);
        HealthEnemyScript health = enemy.GetComponent<HealthEnemyScript>();
        Assert.Equal(180f, health.hp);
        Assert.Equal("180", TextOf("HPTextP2"));

        // Each small blast lands farther along x, and the expected hp falls by 20, 12, 5 and then
        // 0 (160, 148, 143, 143). Damage therefore shrinks with distance and ends beyond some
        // range.
        foreach (var (x, hp) in new[] { (11.3f, 160f), (11.8f, 148f), (12.3f, 143f), (13f, 143f) })
        {
            Spawn("Prefab/Explosions/SmallExplosion", new Vector3(x, 0, 0));
            Engine.Step();
            Assert.Equal(hp, health.hp);
        }
    }

    [Fact]
    public void AShieldedTankTakesNoDamageAndADisruptingBlastSlowsIt()
    {
        StartMatch();
        HealthScript health = player.GetComponent<HealthScript>();
        health.shield = true;
        // One frame runs with the shield on before the blast arrives.
        Engine.Step();
        Spawn("Prefab/Explosions/Explosion", player.transform.position);
        Engine.Step();
        // A full explosion at the shielded tank leaves its 200 hp untouched, and the shield's
        // collider is on. After 5 s the shield must be gone.
        Assert.Equal(200f, health.hp);
        Assert.True(player.transform.Find("Shield").GetComponent<Collider2D>().enabled);
        Engine.Run(5);
        Assert.False(health.shield);

        ExplosionDamage freeze = Spawn("Prefab/Explosions/SmallExplosion", player.transform.position).GetComponent<ExplosionDamage>();
        // The flag is set after spawning but before the blast's first frame. The blast then costs
        // 20 hp and disrupts the tank.
        freeze.disrupt = true;
        Engine.Step();
        Assert.Equal(180f, health.hp);
        Assert.True(player.GetComponent<MoveTank>().disrupted);
    }

    [Fact]
    public void ShellKindsDoWhatTheirWeaponDoes()
    {
        StartMatch();
        Vector3 above = enemy.transform.position + new Vector3(-3, 3, 0);
        Vector3 resting = new Vector3(0, 5, 0);
        // A grenade held still at (0, 5) must not burst within the first two frames, but must
        // burst once by 3.1 s, at that exact spot.
        Spawn("Prefab/Weapons/04-Grenade", resting).GetComponent<Rigidbody2D>().isKinematic = true;
        GameObject mirv = Spawn("Prefab/Weapons/16-MirvShell", above);
        mirv.tag = "Untagged";
        mirv.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        GameObject carpet = Spawn("Prefab/Weapons/06-Carpet-Bomb", new Vector3(0, 5, 0));
        Engine.Step(2);
        // After two frames, the MIRV moving over the enemy must have split into five shells. A
        // destroyed object tests false.
        Assert.Equal(5, Engine.Active<MirvShellScript>().Length);
        Assert.False(mirv);
        carpet.SendMessage("OnTriggerEnter2D", GameObject.Find("Ground").GetComponent<Collider2D>());
        // The carpet bomb must release five cluster shells within the ground-contact call itself,
        // with no frame in between.
        Assert.Equal(5, Engine.Active<ClusterShellScript>().Length);
        Assert.Empty(Engine.Active<ExplosionDamage>().Where(e => e.transform.position == resting));
        Engine.Run(3.1f);
        Assert.Single(Engine.Active<ExplosionDamage>().Where(e => e.transform.position == resting));

        GameObject freeze = Spawn("Prefab/Weapons/19-FreezeBomb", enemy.transform.position);
        Engine.Step();
        Assert.False(freeze);
        // A freeze bomb at the enemy must be gone after one frame, cost 5 hp and leave a
        // FreezeBlast.
        Assert.Equal(195f, enemy.GetComponent<HealthEnemyScript>().hp);
        Assert.Single(Engine.Active<DestroyExplosion>().Where(d => d.name == "FreezeBlast(Clone)"));
    }

    [Fact]
    public void PlayerOneDiesAtZeroAndTheComputerWins()
    {
        StartMatch();
        // With hp at 0, one frame must decide the match for player 2, destroy the tank and leave a
        // wreck. The game-over panel with the red winner image appears by 2.1 s.
        player.GetComponent<HealthScript>().hp = 0;
        Engine.Step();
        Assert.Equal(2, PlayerControl.Instance.winner);
        Assert.True(TurnControl.Instance.gameOver);
        Assert.False(player);
        Assert.NotNull(GameObject.Find("Wreck(Clone)"));
        Engine.Run(2.1f);
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal("red wins", Find<Image>("WinnerImage").sprite.name);
    }

    [Fact]
    public void AShieldWallLosesHpToBlastsAndGoesAtZero()
    {
        StartMatch();
        // The wall is built by hand on the Player layer with the Shield tag, a body and a
        // collider, starting at 40 hp.
        GameObject wall = Scenes.Make("Wall");
        wall.tag = "Shield";
        wall.layer = LayerMask.NameToLayer("Player");
        wall.AddComponent<Rigidbody2D>();
        wall.AddComponent<Collider2D>();
        ShieldWallScript shieldWall = wall.AddComponent<ShieldWallScript>();
        shieldWall.hp = 40;
        Spawn("Prefab/Explosions/Explosion", Vector3.zero);
        Engine.Step();
        // A full explosion at the origin must take 35 of its 40 hp, leaving 5. A small blast then
        // removes the wall within two frames.
        Assert.Equal(5f, shieldWall.hp);
        Spawn("Prefab/Explosions/SmallExplosion", Vector3.zero);
        Engine.Step(2);
        Assert.False(wall);
    }

    /// <summary>
    /// Counts the explosions still live.
    /// </summary>
    static int Blasts() { return Engine.Active<ExplosionDamage>().Length; }

    static GameObject Shell<T>(Vector3 at) where T : Component
    {
        // Builds a bare shell: an object at the given point with a body and the script T, which is
        // passed to Scenes.Wire before being returned.
        GameObject shell = Scenes.Make(typeof(T).Name);
        shell.transform.position = at;
        shell.AddComponent<Rigidbody2D>();
        shell.AddComponent<T>();
        Scenes.Wire(shell.GetComponent<T>());
        return shell;
    }

    [Fact]
    public void MoreShellKindsSpreadTheirBlastsAndDamage()
    {
        StartMatch();
        Collider2D ground = GameObject.Find("Ground").GetComponent<Collider2D>();
        HealthEnemyScript target = enemy.GetComponent<HealthEnemyScript>();
        foreach (var (weapon, blasts) in new[] { ("17-Chain-Lightning", 13), ("05-CyclonBomb", 6) })
        {
            Spawn("Prefab/Weapons/" + weapon, new Vector3(0, 3, 0)).SendMessage("OnTriggerEnter2D", ground);
            Engine.Run(0.7f);
            // Each weapon hitting the ground must produce its count of blasts within 0.7 s: 13 for
            // chain lightning and 6 for the cyclone bomb.
            Assert.Equal(blasts, Blasts());
            foreach (ExplosionDamage blast in Engine.Active<ExplosionDamage>()) Object.Destroy(blast.gameObject);
            // The blasts are destroyed and one frame runs, so the next weapon's count starts from
            // zero.
            Engine.Step();
        }
        Spawn("Prefab/Weapons/13-MeteorShowerLocatorBeacon", new Vector3(0, 3, 0)).SendMessage("OnTriggerEnter2D", ground);
        // The beacon must call down ten meteors at once. One meteor hitting the ground gives two
        // blasts after a frame.
        Assert.Equal(10, Engine.Active<MeteorScript>().Length);
        Engine.Active<MeteorScript>()[0].SendMessage("OnTriggerEnter2D", ground);
        Engine.Step();
        Assert.Equal(2, Blasts());

        GameObject rock = Shell<RockWallScript>(enemy.transform.position);
        rock.GetComponent<RockWallScript>().Explosion = Resources.Load<GameObject>("Prefab/Explosions/SmallExplosion");
        rock.SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
        Assert.NotNull(GameObject.Find("Signal(Clone)"));
        // The rock wall hitting the enemy must leave a Signal and put one small blast exactly 5
        // units above the enemy.
        Assert.Single(Engine.Active<ExplosionDamage>().Where(e => e.transform.position == enemy.transform.position + new Vector3(0, 5, 0)));

        Shell<MGScript>(enemy.transform.position).SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
        Engine.Step();
        Assert.Equal(190f, target.hp);
        GameObject minigun = Shell<MiniGunShellScript>(enemy.transform.position);
        minigun.GetComponent<MiniGunShellScript>().damage = 4;
        minigun.GetComponent<MiniGunShellScript>().explosionKey = "Prefab/Explosions/TankExplosion";
        minigun.SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
        // With damage set to 4, the minigun shell takes 190 to 186 within the hit call, with no
        // frame needed.
        Assert.Equal(186f, target.hp);
        Shell<BlueExplosionScript>(enemy.transform.position).GetComponent<BlueExplosionScript>().soundFX = new AudioClip { name = "soundFX" };
        Engine.Step();
        // The blue explosion costs 1 hp after a frame and plays the clip given to it.
        Assert.Equal(185f, target.hp);
        Assert.Equal("soundFX", Find<AudioSource>("SoundFXManager").played.Last().name);

        GameObject napalm = Spawn("Prefab/Explosions/NapalmFire", enemy.transform.position);
        Engine.Step();
        Engine.DeliverParticleHits(napalm.GetComponent<ParticleSystem>(), enemy, 50);
        // Fifty napalm particle hits together cost 1 hp, compared to three decimals.
        Assert.Equal(184f, target.hp, 3);
        FlareBarrel flareBarrel = Scenes.Make("FlareBarrel").AddComponent<FlareBarrel>();
        Engine.Step();
        // After one frame, a new flare barrel must stand at 335 degrees about z.
        Assert.Equal(335f, flareBarrel.transform.eulerAngles.z, 2);
    }
}
