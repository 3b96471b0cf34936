// An online match through the Play Games stand-in. The test plays the remote side by
// handing the listener the messages that side would send, in the game's own format.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : MatchTest
{
    /// <summary>
    /// Drops the controller's update listener before the base teardown, so no listener from this
    /// test's room is left on the controller.
    /// </summary>
    public override void Dispose()
    {
        MultiplayerController.Instance.updateListener = null;
        base.Dispose();
    }

    static RealTimeMultiplayerClient Room { get { return PlayGamesPlatform.Instance.RealTime; } }

    /// <summary>
    /// Builds a message in the room format: byte 3, the type character as a byte, then 4 bytes per
    /// field. Ints are written as ints and any other field is unboxed as a float. For example,
    /// Message('L', 45) gives 6 bytes: 3, 'L' and the four bytes of 45. A field boxed as a double
    /// throws on the float cast, so decimals need the f suffix. Byte order is BitConverter's, the
    /// same one the tests use when reading sent messages.
    /// </summary>
    static byte[] Message(char type, params object[] fields)
    {
        var bytes = new List<byte> { 3, (byte)type };
        foreach (object f in fields) bytes.AddRange(f is int i ? BitConverter.GetBytes(i) : BitConverter.GetBytes((float)f));
        return bytes.ToArray();
    }

    /// <summary>
    /// Picks sent messages by the type byte at index 1, in send order. Room.Sent keeps growing
    /// across Menu calls within one test.
    /// </summary>
    static IEnumerable<byte[]> Sent(char type) { return Room.Sent.Where(m => m.data[1] == type).Select(m => m.data); }

    /// <summary>The menu, and the remote side named in the room (the room orders the ids: its
    /// creator's first).</summary>
    void Menu()
    {
        Load(0);
        Engine.SetParticipants("p_1", "p_2", "Rival");
    }

    [Fact]
    public void PlayerOnePicksTheMapSendsItAndLoadsIt()
    {
        Menu();
        // A quick match shows the waiting panel. Once the room connects, player one sends a single
        // 6-byte 'L' naming one of the online maps at offset 2, loads that map, and is player 1 a
        // frame later.
        Click("QuickMatchButton");
        Assert.Equal("Finding your next victim...", TextOf("SettingUpText"));
        Assert.True(Shown("SettingUpPanel"));
        Engine.ConnectRoom();
        byte[] load = Sent('L').Single();
        Assert.Equal(6, load.Length);
        Assert.Equal(3, load[0]);
        Assert.Contains(BitConverter.ToInt32(load, 2), Scenes.OnlineMaps);
        Assert.Equal(BitConverter.ToInt32(load, 2), SceneManager.GetActiveScene().buildIndex);
        Engine.Step();
        Assert.Equal(1, TurnControl.Instance.playerNumber);
    }

    [Fact]
    public void AFriendMatchLoadsTheChosenMapAndPlayerTwoLoadsWhatItReceives()
    {
        Menu();
        Click("FriendMatchButton");
        Engine.ConnectRoom();
        // The host of a friend match sends map 43 and loads it itself.
        Assert.Equal(43, BitConverter.ToInt32(Sent('L').Single(), 2));
        Assert.Equal(43, SceneManager.GetActiveScene().buildIndex);

        Menu();
        // The invited side stays on the menu after connecting until an 'L' arrives. An 'L' naming
        // 99 loads nothing, while 45 loads that map and makes this side player two, facing Rival.
        Engine.ReceiveInvitation("invite-7", false);
        Engine.Step();
        Assert.Equal("Rival has challenged you.", TextOf("InviteText"));
        Click("AcceptButton");
        Engine.ConnectRoom();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.ReceiveMessage(Message('L', 99));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.ReceiveMessage(Message('L', 45));
        Assert.Equal(45, SceneManager.GetActiveScene().buildIndex);
        Engine.Step();
        Assert.Equal(2, TurnControl.Instance.playerNumber);
        Assert.Equal("Rival", TextOf("playerOneName"));

        // With the ids sorting the other way, the host is player two and still sends its map, and
        // the invited player one waits for it.
        Menu();
        Click("FriendMatchButton");
        Engine.SetParticipants("p_2", "p_1", "Rival");
        Engine.ConnectRoom();
        Assert.Equal(43, BitConverter.ToInt32(Sent('L').Last(), 2));
        Assert.Equal(43, SceneManager.GetActiveScene().buildIndex);
        Menu();
        Engine.ReceiveInvitation("invite-8", false);
        Engine.Step();
        Click("AcceptButton");
        Engine.SetParticipants("p_1", "p_2", "Rival");
        Engine.ConnectRoom();
        // Each of the two hosted matches above sent one 'L', and the invited side sent none.
        Assert.Equal(2, Sent('L').Count());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.ReceiveMessage(Message('L', 45));
        Assert.Equal(45, SceneManager.GetActiveScene().buildIndex);
        Engine.Step();
        Assert.Equal(1, TurnControl.Instance.playerNumber);
    }

    [Fact]
    public void LeavingTheRoomGoesBackToTheMenuAndALeaverBringsUpTheError()
    {
        Menu();
        Click("QuickMatchButton");
        Engine.ConnectRoom();
        Engine.Step();
        // When the other side leaves, the generic error panel shows; its exit button returns to
        // the menu and disconnects the room.
        Engine.RemoteLeaves();
        Assert.True(Shown("ErrorPanelGeneric"));
        Assert.Equal("Your opponent has run for the hills in fear.", TextOf("ErrorText"));
        Click("ExitButton");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Room.Connected);
    }

    /// <summary>This device is player one on map 4 with both tanks in place.</summary>
    void PlayAsPlayerOne()
    {
        Menu();
        MultiplayerController.Instance.StartFriendMatch(4);
        Engine.ConnectRoom();
        Engine.Step();
        Click("StartButton");
        // The '2' message is the opponent's start data: health 200, colour 3 and decal 1. The next
        // test sees these as 03-Green-Tank and 01-Decal-Skull.
        Engine.ReceiveMessage(Message('2', 200f, 3, 1));
        Engine.Run(1.2f);
        // The controller sends no pose before it has looked the tanks up, 0.5 s after both are
        // ready.
        Assert.Empty(Engine.Errors);
        player = GameObject.FindWithTag("Player One");
        enemy = GameObject.FindWithTag("Player Two");
    }

    [Fact]
    public void StartDataIsResentUntilAcknowledgedAndTheOpponentAppearsInItsColours()
    {
        PlayAsPlayerOne();
        // Player one's own start data carries health as a float at offset 2 and colour as an int
        // at offset 6. It is resent each frame until a 'G' arrives, so more than 10 copies pile
        // up, and none follow in the next five steps.
        byte[] start = Sent('1').Last();
        Assert.Equal(200f, BitConverter.ToSingle(start, 2));
        Assert.Equal(1, BitConverter.ToInt32(start, 6));
        Assert.True(Sent('1').Count() > 10);
        Assert.Equal(200f, TurnControl.Instance.p1MaxHealth);
        // An 'H' is sent only once.
        Assert.Equal(1, Sent('H').Count());
        Engine.ReceiveMessage(Message('G', 1));
        int sends = Sent('1').Count();
        Engine.Step(5);
        Assert.Equal(sends, Sent('1').Count());
        Assert.Equal("03-Green-Tank", enemy.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("01-Decal-Skull", enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
        // After both starts, the controls replace the start screen, and the debug button toggles
        // its panel.
        Assert.True(Shown("playerOneControls"));
        Assert.False(Shown("playerOneStartScreen"));
        Click("DebugButton");
        Assert.True(Shown("DebugPanel"));
        Click("DebugButton");
        Assert.False(Shown("DebugPanel"));
    }

    [Fact]
    public void APickedColourReachesTheOpponentAsTheSameColour()
    {
        Menu();
        MultiplayerController.Instance.StartFriendMatch(4);
        Engine.ConnectRoom();
        Engine.Step();
        // Color Button3 is blue, and armour lifts the sent health to 250. Feeding the sent colour
        // back in a '2' message makes the opponent icon blue too, so the colour number reads the
        // same on both sides.
        Click("Color Button3");
        Click("ArmorButton");
        Click("purchase");
        Click("StartButton");
        int colour = BitConverter.ToInt32(Sent('1').Last(), 6);
        Assert.Equal(250f, BitConverter.ToSingle(Sent('1').Last(), 2));
        // The same start data read by the opponent's loader, as the other device reads it.
        Engine.ReceiveMessage(Message('2', 200f, colour, 0));
        Assert.Equal("02-Blue-Tank", Find<Image>("Player-One-Icon").sprite.name);
        Assert.Equal("02-Blue-Tank", Find<Image>("OpponentIcon").sprite.name);
        // The tank's health before it is set from the bought armour is not sent as a change.
        Engine.Run(1.2f);
        Assert.Equal(250f, GameObject.FindWithTag("Player One").GetComponent<HealthScript>().hp);
        Assert.Empty(Sent('E'));
    }

    [Fact]
    public void AnOnlineMeteorShowerSpreadsItsMeteorsAboveTheBlast()
    {
        PlayAsPlayerOne();
        // A meteor beacon is given blast data for (2, -1) and the current turn. When it touches
        // the ground, it drops ten meteors at ten different points, one of them at (1, 4).
        GameObject beacon = Spawn("Prefab/MPWeapons/13-MeteorShowerLocatorBeacon", new Vector3(0, 3, 0));
        beacon.GetComponent<MPMissileScript>().SetExPosData(2f, -1f, TurnControl.Instance.mpTurn);
        beacon.SendMessage("OnTriggerEnter2D", GameObject.Find("Ground").GetComponent<Collider2D>());
        Vector3[] meteors = Engine.Active<MeteorScript>().Select(m => m.transform.position).ToArray();
        Assert.Equal(10, meteors.Distinct().Count());
        Assert.Contains(new Vector3(1, 4, 0), meteors);

        // This side's MIRV splits near the opponent and sends the point where it split.
        GameObject mirv = Spawn("Prefab/Weapons/16-MirvShell", enemy.transform.position + new Vector3(-3, 2, 0));
        // The shell is fired from 3 left of and 2 above the opponent at speed 5. After one step it
        // is gone, which Unity's bool test on a destroyed object reports as false. The last '5'
        // holds the split point's x at offset 2 and y at offset 6, where an explosion now is.
        mirv.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        Engine.Step();
        Assert.False(mirv);
        byte[] blast = Sent('5').Last();
        Assert.Contains(Engine.Active<ExplosionDamage>(), e => e.transform.position.x == BitConverter.ToSingle(blast, 2) && e.transform.position.y == BitConverter.ToSingle(blast, 6));
    }

    [Fact]
    public void ThisSideStreamsItsAimAndPoseAndPassesTheTurnAfterAShot()
    {
        PlayAsPlayerOne();
        // After half a second, the barrel angle has gone out in a '3' message. The pose has gone
        // out in a 'C' message, with an int above 1 at offset 2 and this tank's x of -10 at offset
        // 6.
        Find<Slider>("Barrel Angle").value = 30;
        Engine.Run(0.5f);
        Assert.Equal(30f, BitConverter.ToSingle(Sent('3').Last(), 2));
        byte[] pose = Sent('C').Last();
        Assert.Equal(-10f, BitConverter.ToSingle(pose, 6));
        Assert.True(BitConverter.ToInt32(pose, 2) > 1);

        Find<Slider>("PowerSlider").value = 120;
        // The shot goes in one 'B' message, with power 120 at offset 2 and weapon number 1 at
        // offset 6, and the controls hide. By 5.6 s after firing, the turn and the turn count are
        // both 2.
        Click("FireButton");
        Engine.Run(0.2f);
        byte[] shot = Sent('B').Single();
        Assert.Equal(120f, BitConverter.ToSingle(shot, 2));
        Assert.Equal(1, BitConverter.ToInt32(shot, 6));
        Assert.False(Shown("playerOneControls"));
        Engine.Run(5.4f);
        Assert.Equal(2f, TurnControl.Instance.playerTurn);
        Assert.Equal(2, TurnControl.Instance.mpTurn);
    }

    [Fact]
    public void TheOpponentsShotMovesAndShieldAreMirrored()
    {
        PlayAsPlayerOne();
        Assert.Equal(GameObject.Find("Player2Spawn").transform.position, enemy.transform.position);
        // A 'D' carries an int, then x, y and rotation, and the opponent's tank takes that pose
        // within 0.2 s. A later 'D' carrying 4, below the 5 already applied, leaves it in place.
        Engine.ReceiveMessage(Message('D', 5, 8f, 0.5f, 10f));
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(8, 0.5f, 0), enemy.transform.position);
        Assert.Equal(10f, enemy.transform.eulerAngles.z, 2);
        Engine.ReceiveMessage(Message('D', 4, 0f, 0f, 0f));
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(8, 0.5f, 0), enemy.transform.position);

        // A '4' sets the opponent's barrel angle mirrored, so 40 gives 180 - 40 = 140. A '9' with
        // 1 raises its shield, and an 'F' sets its shown health.
        Engine.ReceiveMessage(Message('4', 40f));
        Engine.Step();
        Assert.Equal(140f, enemy.transform.Find("BarrelPivotP2").eulerAngles.z, 2);
        Engine.ReceiveMessage(Message('9', 1));
        Assert.True(enemy.GetComponent<HealthScriptP2MP>().shield);
        Engine.ReceiveMessage(Message('F', 150f));
        Engine.Step();
        Assert.Equal("150", TextOf("HPTextP2"));

        // With the turn set to 2, an 'R' with power 130 and weapon 3 spawns a rocket driven by
        // MPMissileScript and marks player two as having fired.
        TurnControl.Instance.playerTurn = 2;
        Engine.ReceiveMessage(Message('R', 130f, 3));
        Assert.NotNull(GameObject.Find("03-rocket(Clone)").GetComponent<MPMissileScript>());
        Assert.True(TurnControl.Instance.playerTwoFired);
        // The blast point in the '5' message is answered by a '7' carrying the same turn count,
        // and exactly one explosion appears at (-10, -1). A further 3.1 s hand the turn back.
        Engine.ReceiveMessage(Message('5', -10f, -1f, TurnControl.Instance.mpTurn));
        Assert.Equal(TurnControl.Instance.mpTurn, BitConverter.ToInt32(Sent('7').Last(), 2));
        Engine.Run(3);
        Assert.Single(Engine.Active<ExplosionDamage>().Where(e => e.transform.position == new Vector3(-10, -1, 0)));
        // A repeat of the blast point that comes after the shell has gone changes nothing.
        Engine.ReceiveMessage(Message('5', -10f, -1f, TurnControl.Instance.mpTurn));
        Assert.Empty(Engine.Errors);
        Engine.Run(3.1f);
        Assert.Equal(1f, TurnControl.Instance.playerTurn);
    }

    [Fact]
    public void TheWinnerCountsTheWinAndALostConnectionShowsItsPanel()
    {
        PlayAsPlayerOne();
        // With no pose from the opponent for 1.1 s, the lost-connection panel shows; the next 'D'
        // hides it.
        Engine.Run(1.1f);
        Assert.True(Shown("ConnectionLost"));
        Assert.Equal("Waiting For Connection...", TextOf("CLMessageText"));
        Engine.ReceiveMessage(Message('D', 1, 10f, 0f, 0f));
        Engine.Step();
        Assert.False(Shown("ConnectionLost"));

        // This side's shell hits the opponent's tank; only the opponent's report of its health
        // counts.
        Find<Slider>("PowerSlider").value = 130;
        Click("FireButton");
        Engine.Run(3);
        Assert.Single(Engine.Active<ExplosionDamage>().Where(e => Mathf.Abs(e.transform.position.x - 10) < 1.5f));
        // The opponent's shown health stays at 200 despite the nearby hit, and its 'F' report of 0
        // decides the match. The win then counts in mpWins, save index 34, the leaderboard score
        // and the achievement at 100, and mpWins is still 1 three seconds on.
        Assert.Equal("200", TextOf("HPTextP2"));
        Engine.ReceiveMessage(Message('F', 0f));
        Engine.Step(3);
        Assert.Equal(1, PlayerControl.Instance.winner);
        Assert.Equal(1, GlobalControl.Instance.mpWins);
        Assert.Equal(1, GameSave.LoadGame()[34]);
        Assert.Equal(1, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal(100.0, PlayGamesPlatform.Instance.Achievements["YOUR_ACHIEVEMENT_ID"]);
        Engine.Run(3);
        Assert.Equal(1, GlobalControl.Instance.mpWins);
    }

    [Fact]
    public void AsPlayerTwoThisDeviceShopsTakesTheOpponentsShotFiresAndWins()
    {
        Menu();
        Engine.ReceiveInvitation("invite-3", false);
        Engine.Step();
        Click("AcceptButton");
        Engine.ConnectRoom();
        // Accepting an invitation and receiving map 43 make this device player two. Buying a
        // rocket bundle and starting sends a '2' with health 200.
        Engine.ReceiveMessage(Message('L', 43));
        Engine.Step();
        Click("Weapon Button1");
        Click("addBundleP2");
        Click("StartButtonP2");
        Assert.Equal(200f, BitConverter.ToSingle(Sent('2').Last(), 2));
        // These are the opponent's start data (health 200, colour 2, decal 0) and its 'H'.
        Engine.ReceiveMessage(Message('1', 200f, 2, 0));
        Engine.ReceiveMessage(Message('H', 1));
        // A pose that comes before the controller has looked the tanks up is dropped.
        Engine.Step();
        Engine.ReceiveMessage(Message('C', 1, -10f, 0f, 0f));
        Engine.Run(1.2f);
        Assert.Empty(Engine.Errors);

        // The opponent's shell lands on this tank; this side reports its own health.
        Engine.ReceiveMessage(Message('B', 130f, 1));
        Engine.ReceiveMessage(Message('5', 10f, -1f, 1));
        Engine.Run(6.1f);
        Assert.Equal(180f, BitConverter.ToSingle(Sent('F').Last(), 2));
        Assert.True(Shown("playerTwoControls"));
        // Weapon Button2 fires the rocket, sent as one 'R' with weapon 3 at offset 6. An 'E' of 0,
        // the opponent's health, then makes player two the winner and counts one online win.
        Click("Weapon Button2");
        Click("FireButtonP2");
        Engine.Run(0.2f);
        Assert.Equal(3, BitConverter.ToInt32(Sent('R').Single(), 6));
        Engine.ReceiveMessage(Message('E', 0f));
        Engine.Step(3);
        Assert.Equal(2, PlayerControl.Instance.winner);
        Assert.Equal(1, GlobalControl.Instance.mpWins);
    }

    [Fact]
    public void AnotherDevicesPlayerObjectIsNotDrivenFromHere()
    {
        PlayAsPlayerOne();
        // The copy stays inactive until SetupLocalPlayer is added and marked not local, so its
        // setup runs with that flag. After a frame, the copy has moving, firing and barrel control
        // switched off, while this device's tank can still move.
        GameObject copy = UnityEngine.Object.Instantiate(Scenes.PlayerTank());
        copy.SetActive(false);
        copy.AddComponent<SetupLocalPlayer>().isLocalPlayer = false;
        copy.SetActive(true);
        Engine.Step();
        Assert.False(copy.GetComponent<MoveTank>().enabled || copy.GetComponent<FireCannon>().enabled || copy.GetComponent<Barrel>().enabled);
        Assert.True(player.GetComponent<MoveTank>().enabled);
    }
}
