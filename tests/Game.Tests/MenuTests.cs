// The game starts on the main menu; the Play Games account; screens and settings.
using System.IO;
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartShowsTheMenuWithDefaultsAndASecondStartReadsTheSaveBack()
    {
        // A first start has no save, so the defaults show: 21 weapons, 200 hp, 15 gold, the grey
        // tank, the signed-in text and the first-run panel.
        Load(0);
        GlobalControl global = GlobalControl.Instance;
        Assert.Equal(21, global.weaponinv.Count);
        Assert.Equal(200, global.playerHP);
        Assert.Equal("15", TextOf("GoldText"));
        Assert.Equal("00-Grey-Tank", PlayerPrefs.GetString("TankColor"));
        Assert.True(Shown("FirstRunPanel"));
        Assert.Equal("You are signed in as Player One", TextOf("GoogleText"));
        Assert.NotEqual("", TextOf("TipText"));

        // The changed values are saved, then the tutorial is declined and the game restarted. The
        // restart reads gold 40 and five rockets back and does not show the first-run panel.
        global.gold = 40;
        global.weaponinv["03-rocket"] = 5;
        GameSave.SaveGame();
        Click("TutorialNoButton");
        Restart();
        Assert.Equal("40", TextOf("GoldText"));
        Assert.Equal(5, GlobalControl.Instance.weaponinv["03-rocket"]);
        Assert.False(Shown("FirstRunPanel"));
    }

    [Fact]
    public void GlobalControlStaysOneAcrossSceneLoadsAndTheSplashPlaysOnce()
    {
        Load(0);
        GlobalControl first = GlobalControl.Instance;
        // Three seconds let the splash fade finish.
        Engine.Run(3);
        Assert.Equal(0, Find<UnityEngine.UI.Image>("BlackBg").crossFadeAlpha);
        // Loading the menu again keeps the first GlobalControl, leaves only one active and does
        // not show the splash.
        Load(0);
        Assert.Same(first, GlobalControl.Instance);
        Assert.Single(Engine.Active<GlobalControl>());
        Assert.False(Shown("SplashPanel"));
    }

    [Fact]
    public void AShortSaveIsReadAndResavedInTheLongLayout()
    {
        // Writes a save in the short layout: an int count of 35 followed by 35 ints, the first 777
        // and the rest 1.
        using (var w = new BinaryWriter(File.Create(Path.Combine(Application.persistentDataPath, "game.sav"))))
        {
            w.Write(35);
            for (int i = 0; i < 35; i++) w.Write(i == 0 ? 777 : 1);
        }
        // The first value becomes wealth. Gold has no slot among 35 values, so it stays 0, and the
        // save is written back with 36 values.
        Load(0);
        Assert.Equal(777, GlobalControl.Instance.wealth);
        Assert.Equal(0, GlobalControl.Instance.gold);
        Assert.Equal(36, GameSave.LoadGame().Length);
    }

    [Fact]
    public void SignInStartsOnlyWhenNotSignedOutAndAFailureShowsTheMessage()
    {
        // The engine's sign-in setting is shared, so the finally block restores success even if a
        // check fails.
        Engine.SignInSucceeds = false;
        try
        {
            Load(0);
            Assert.True(Shown("MessagePanel"));
            Assert.Equal("There was an error Signing into Google Play Services.", TextOf("MessageText"));
            Assert.Equal("You are not currently signed in.", TextOf("GoogleText"));
        }
        finally { Engine.SignInSucceeds = true; }

        // With signedOut saved as 1, the next start leaves the user unauthenticated and shows the
        // signed-out text.
        GlobalControl.Instance.signedOut = 1;
        GameSave.SaveGame();
        Restart();
        Assert.False(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.Equal("You are not currently signed in.", TextOf("GoogleText"));
    }

    [Fact]
    public void EscapePausesOutsideTheMenuAndAnInvitationIsShown()
    {
        Load(0);
        // On the menu scene, Escape does not pause: time scale stays 1 and the options stay
        // hidden.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("OptionsBG"));

        // An invitation shows the invite panel, and declining it passes its id to the room client.
        Engine.ReceiveInvitation("invite-1", false);
        Engine.Step();
        Assert.Equal("Opponent has challenged you.", TextOf("InviteText"));
        Assert.True(Shown("InvitePanel"));
        MultiplayerController.Instance.DeclinePlayerInvite();
        Assert.Equal(new[] { "invite-1" }, PlayGamesPlatform.Instance.RealTime.Declined);

        // In the garage, Escape pauses by setting time scale to 0 and shows the options.
        Load(Scenes.GarageScene);
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("OptionsBG"));
    }

    [Fact]
    public void SigningOutAndInChangesTheTextAndIsSaved()
    {
        Load(0);
        Click("SignOutButton");
        Assert.Equal("You are not currently signed in.", TextOf("GoogleText"));
        Assert.Equal("You have been signed out of Google Play Services.", TextOf("MessageText"));
        // Save index 32 holds the signed-out flag: 1 after signing out and 0 after signing back
        // in.
        Assert.Equal(1, GameSave.LoadGame()[32]);

        Click("SignInButton");
        Assert.Equal("You are signed in as Player One", TextOf("GoogleText"));
        Assert.Equal(0, GameSave.LoadGame()[32]);

        // Each screen request is recorded in the order it was made.
        Click("AchievementsButton");
        Click("LeaderboardButton");
        Assert.Equal(new[] { "Achievements", "Leaderboard" }, PlayGamesPlatform.Instance.ScreensShown);
    }

    [Fact]
    public void ButtonsLoadScenesAndQuitAndTheVolumesAreKept()
    {
        // Each button is tried from a fresh menu with time stopped. This shows that each button
        // both loads its scene and sets time scale back to 1.
        var buttons = new[] { ("GarageButton", Scenes.GarageScene), ("CampaignButton", Scenes.LevelMapScene), ("VsComputerButton", Scenes.VsComputerScene),
            ("HotSeatButton", Scenes.HotSeatScene), ("TutorialYesButton", Scenes.TutorialScene) };
        foreach (var (button, scene) in buttons)
        {
            Load(0);
            Time.timeScale = 0;
            Click(button);
            Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1f, Time.timeScale);
        }
        // The last button tried, TutorialYesButton, sets the Tutorial pref to 1. From the tutorial
        // scene, Escape and QuitToMenuButton return to the menu at normal speed.
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Click("QuitToMenuButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("GoogleText"));

        Load(0);
        // The slider values set here are expected back after the restart as the music and effects
        // volumes.
        Find<UnityEngine.UI.Slider>("MusicSlider").value = 0.4f;
        Find<UnityEngine.UI.Slider>("FXSlider").value = 0.6f;
        Click("QuitButton");
        Assert.True(Engine.QuitRequested);

        Restart();
        Assert.Equal(0.4f, Find<AudioSource>("MusicControl").volume);
        AudioSource effects = Find<AudioSource>("SoundFXManager");
        Assert.Equal(0.6f, effects.volume);
        Assert.Equal(0.6f, Find<UnityEngine.UI.Slider>("FXSlider").value);
        // A click on SignInButton plays exactly one sound on the effects source.
        Click("SignInButton");
        Assert.Single(effects.played);
    }

    [Fact]
    public void ASoundEffectPlaysWhenItsObjectWakes()
    {
        Load(0);
        GameObject blast = Scenes.Make("Blast");
        // Unity runs Awake as soon as a component is added to an active object. The object is
        // therefore kept inactive until soundFX is set, and activating it is what plays the clip.
        blast.SetActive(false);
        SoundEffectAwake awake = blast.AddComponent<SoundEffectAwake>();
        awake.soundFX = new AudioClip { name = "boom" };
        blast.SetActive(true);
        Assert.Equal("boom", Find<AudioSource>("SoundFXManager").played.Single().name);
    }
}
