// The start: registers the scenes, loads scene 0 as the engine does, then takes a player's taps
// as typed commands, one a line, and prints what changed on screen and the errors logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static int errorsShown;

    static Dictionary<string, string> Screen()
    {
        var shown = new Dictionary<string, string>();
        foreach (Text t in Engine.Active<Text>()) shown["text  " + t.name] = t.text;
        foreach (CanvasGroup c in Engine.Active<CanvasGroup>()) shown["panel " + c.name] = c.alpha > 0 ? "shown" : "hidden";
        foreach (Slider s in Engine.Active<Slider>()) shown["slider " + s.name] = s.value.ToString(CultureInfo.InvariantCulture);
        if (GooglePlayGames.PlayGamesPlatform.Instance.ScreensShown.Count > 0) shown["Play Games screens opened"] = string.Join(", ", GooglePlayGames.PlayGamesPlatform.Instance.ScreensShown);
        return shown;
    }

    static void Report(Dictionary<string, string> before)
    {
        Dictionary<string, string> after = Screen();
        foreach (var e in after.Where(e => !before.TryGetValue(e.Key, out string v) || v != e.Value))
            Console.WriteLine("  " + e.Key + ": " + e.Value);
        foreach (var e in Engine.Errors.Skip(errorsShown)) Console.WriteLine("  ERROR " + e.message);
        errorsShown = Engine.Errors.Count();
    }

    public static void Main()
    {
        Engine.RegisterScene(0, "MainMenu", Scenes.MainMenu);
        Engine.RegisterScene(Scenes.VsComputerScene, "VsComputer", Scenes.VsComputer);
        Engine.Physics = Flight.MoveShells;
        var before = new Dictionary<string, string>();
        SceneManager.LoadScene(0);
        Engine.Step();
        Console.WriteLine("Main menu (scene 0). Commands: click NAME, set NAME VALUE, step SECONDS, load INDEX, show, quit");
        Report(before);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            before = Screen();
            switch (words[0])
            {
                case "click":
                    Button button = Engine.Active<Button>().FirstOrDefault(b => b.name == arg && b.IsInteractable());
                    if (button == null) { Console.WriteLine("  no button " + arg + " to click"); continue; }
                    button.onClick.Invoke();
                    Engine.Step();
                    break;
                case "set":
                    int space = arg.LastIndexOf(' ');
                    Slider slider = space < 0 ? null : GameObject.Find(arg.Substring(0, space))?.GetComponent<Slider>();
                    if (slider == null) { Console.WriteLine("  no slider in '" + arg + "'"); continue; }
                    slider.value = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
                    Engine.Step();
                    break;
                case "step":
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "load":
                    SceneManager.LoadScene(int.Parse(arg));
                    Engine.Step();
                    break;
                case "show":
                    before = new Dictionary<string, string>();
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("  commands: click NAME, set NAME VALUE, step SECONDS, load INDEX, show, quit");
                    continue;
            }
            Report(before);
        }
        if (Engine.QuitRequested) Console.WriteLine("The game quit.");
    }
}
