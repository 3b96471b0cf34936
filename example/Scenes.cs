// The scenes the engine would load, built as the scene files hold them: the objects the game's
// scripts look up, with those scripts attached and their inspector values and button wiring set.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static Text Label(string name, string text = "", Transform parent = null)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static CanvasGroup Panel(string name, bool shown = false, Transform parent = null)
    {
        CanvasGroup c = Make(name, parent).AddComponent<CanvasGroup>();
        c.alpha = shown ? 1 : 0;
        c.interactable = c.blocksRaycasts = shown;
        return c;
    }

    public static Button ButtonTo(string name, params UnityAction[] onClick)
    {
        Button b = Make(name).AddComponent<Button>();
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    public static Slider SliderNamed(string name, float min = 0, float max = 1)
    {
        Slider s = Make(name).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>Scene 0: the main menu.</summary>
    public static void MainMenu()
    {
        GameObject global = Make("GlobalControl");
        global.AddComponent<AudioSource>();
        global.AddComponent<GlobalControl>().music = global.GetComponent<AudioSource>();

        GameObject sound = Make("SoundFXManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundFXManager>().fxVolume = SliderNamed("FXSlider");
        GameObject music = Make("MusicControl");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicControl>().musicVolume = SliderNamed("MusicSlider");
        Panel("OptionsBG");

        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.firstRunPanel = Panel("FirstRunPanel");
        manager.gold = Label("GoldText");
        manager.gold2 = Label("GoldText2");
        ButtonTo("TutorialNoButton", manager.TutorialAsked);
        Make("GameStartup").AddComponent<GameStartup>();

        LoadMain splash = Make("LoadMain").AddComponent<LoadMain>();
        splash.splashPanel = Panel("SplashPanel", true);
        splash.fadeCover = Make("FadeCover", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeOverlay = Make("FadeOverlay", splash.splashPanel.transform).AddComponent<Image>();
        splash.blackBg = Make("BlackBg", splash.splashPanel.transform).AddComponent<Image>();
        splash.fadeDuration = 1f;
        TipText tip = Make("TipText").AddComponent<TipText>();
        tip.tip = tip.gameObject.AddComponent<Text>();

        Label("GoogleText");
        CanvasGroup message = Panel("MessagePanel");
        Label("MessageText", "", message.transform);
        CanvasGroup invite = Panel("InvitePanel");
        Label("InviteText", "", invite.transform);

        GameObject menu = Make("Menu");
        SoundEffectButton click = menu.AddComponent<SoundEffectButton>();
        SignIn signIn = menu.AddComponent<SignIn>();
        SignOut signOut = menu.AddComponent<SignOut>();
        Achievements achievements = menu.AddComponent<Achievements>();
        LeaderBoard leaderBoard = menu.AddComponent<LeaderBoard>();
        LoadSceneOnClick loader = menu.AddComponent<LoadSceneOnClick>();
        QuitOnClick quit = menu.AddComponent<QuitOnClick>();
        ButtonTo("SignInButton", click.PlaySoundEffect, signIn.GSignIn);
        ButtonTo("SignOutButton", click.PlaySoundEffect, signOut.SignOutBtn);
        ButtonTo("AchievementsButton", click.PlaySoundEffect, achievements.ShowAchievements);
        ButtonTo("LeaderboardButton", click.PlaySoundEffect, leaderBoard.ShowLeaderBoard);
        ButtonTo("VsComputerButton", click.PlaySoundEffect, () => loader.LoadByIndex(VsComputerScene));
        ButtonTo("QuitButton", click.PlaySoundEffect, quit.Quite);
    }

    /// <summary>The build index of the battle against the computer.</summary>
    public const int VsComputerScene = 2;
}
