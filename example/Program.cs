// The start: registers the scenes, loads scene 0 as the engine does, then takes a player's taps
// and the other device's part as typed commands, one a line, and prints what changed on screen
// and the errors logged.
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
    const string Commands = "click NAME, set NAME VALUE, key NAME, axis NAME VALUE, step SECONDS, load INDEX, "
        + "room connect [2]|invite|leave, room message TYPE FIELD..., show, quit";

    static int errorsShown, sentShown, invitations;

    static string Number(float v) { return v.ToString("0.#", CultureInfo.InvariantCulture); }

    static Dictionary<string, string> Screen()
    {
        var shown = new Dictionary<string, string>();
        foreach (Text t in Engine.Active<Text>()) shown["text  " + t.name] = t.text;
        foreach (Image i in Engine.Active<Image>().Where(i => i.sprite != null && !OnAButton(i))) shown["image " + i.name] = i.sprite.name;
        foreach (CanvasGroup c in Engine.Active<CanvasGroup>()) shown["panel " + c.name] = Visible(c) ? "shown" : "hidden";
        foreach (Slider s in Engine.Active<Slider>()) shown["slider " + s.name] = Number(s.value);
        foreach (Rigidbody2D b in Engine.Active<Rigidbody2D>().Where(b => b.CompareTag("Player One") || b.CompareTag("Player Two")))
            shown["tank  " + b.tag] = "at x " + Number(b.transform.position.x) + ", skin " + SpriteName(b) + ", decal " + SpriteName(b.transform.GetChild(2))
                + (b.transform.Find("Shield").GetComponent<Collider2D>().enabled ? ", shield up" : "");
        if (GooglePlayGames.PlayGamesPlatform.Instance.ScreensShown.Count > 0) shown["Play Games screens opened"] = string.Join(", ", GooglePlayGames.PlayGamesPlatform.Instance.ScreensShown);
        return shown;
    }

    static string SpriteName(Component c) { return c.GetComponent<SpriteRenderer>().sprite?.name ?? "none"; }

    /// <summary>As the engine draws a panel: its alpha and that of every panel above it.</summary>
    public static bool Visible(CanvasGroup panel)
    {
        for (Transform t = panel.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup c && c.alpha <= 0) return false;
        return true;
    }

    static bool OnAButton(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
            if (t.GetComponent<Button>() != null) return true;
        return false;
    }

    static void Report(Dictionary<string, string> before)
    {
        Dictionary<string, string> after = Screen();
        foreach (var e in after.Where(e => !before.TryGetValue(e.Key, out string v) || v != e.Value))
            Console.WriteLine("  " + e.Key + ": " + e.Value);
        // An error is shown by its first two lines (what and where), and once with a count when it repeats.
        foreach (var e in Engine.Errors.Skip(errorsShown).GroupBy(e => string.Join(" ", e.message.Split('\n').Take(2).Select(l => l.Trim()))))
            Console.WriteLine("  ERROR " + e.Key + (e.Count() > 1 ? " (" + e.Count() + " times)" : ""));
        errorsShown = Engine.Errors.Count();
        // What this device sent the opponent, in the form `room message` takes, once a type with a
        // count when it repeats.
        var sent = GooglePlayGames.PlayGamesPlatform.Instance.RealTime.Sent;
        foreach (var m in sent.Skip(sentShown).GroupBy(m => (char)m.data[1]))
            Console.WriteLine("  sent " + Fields(m.Last().data) + (m.Count() > 1 ? " (" + m.Count() + " times)" : ""));
        sentShown = sent.Count;
    }

    /// <summary>The kinds of each message type's fields in order (f a float, i an int), as the
    /// game writes them.</summary>
    const string FieldKinds = "1fii 2fii 3f 4f 5ffi 6ff 7i 8ffi 9i Bfi Rfi Ciff Diff Ef Ff Gi Hi Li";

    static string Fields(byte[] data)
    {
        string kinds = FieldKinds.Split(' ').FirstOrDefault(k => k[0] == data[1])?.Substring(1) ?? "";
        return (char)data[1] + string.Concat(kinds.Select((k, i) => " " + (k == 'i' ? BitConverter.ToInt32(data, 2 + 4 * i).ToString()
            : BitConverter.ToSingle(data, 2 + 4 * i).ToString("0.0##", CultureInfo.InvariantCulture))));
    }

    /// <summary>A message in the game's own format: protocol version 3, the type letter, then each
    /// field as 4 bytes, a float where it has a decimal point, else an int.</summary>
    static byte[] Message(string[] words)
    {
        var bytes = new List<byte> { 3, (byte)words[0][0] };
        foreach (string f in words.Skip(1))
            bytes.AddRange(f.Contains('.') ? BitConverter.GetBytes(float.Parse(f, CultureInfo.InvariantCulture)) : BitConverter.GetBytes(int.Parse(f)));
        return bytes.ToArray();
    }

    /// <summary>The other device's part in an online match; null when the event is not known,
    /// false when the game has no room for it.</summary>
    static bool? Room(string arg)
    {
        string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        if (words[0] == "connect" && words.Length > 1 && words[1] == "2") Engine.SetParticipants("p_2", "p_1", "Opponent");
        if (words[0] == "connect") return Engine.ConnectRoom();
        if (words[0] == "leave") return Engine.RemoteLeaves();
        if (words[0] == "message" && words.Length > 1) return Engine.ReceiveMessage(Message(words.Skip(1).ToArray()));
        if (words[0] != "invite") return null;
        Engine.ReceiveInvitation("invite-" + ++invitations, false);
        return true;
    }

    /// <summary>Runs what a tap sets off; as in the engine, an exception is logged and the game
    /// goes on.</summary>
    static void Handle(System.Action tap)
    {
        try { tap(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    public static void Main()
    {
        Scenes.RegisterAll();
        Engine.Physics = Flight.Host;
        var before = new Dictionary<string, string>();
        SceneManager.LoadScene(0);
        Engine.Step();
        Console.WriteLine("Main menu (scene 0). Commands: " + Commands);
        Report(before);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            int space = arg.LastIndexOf(' ');
            before = Screen();
            switch (words[0])
            {
                case "click":
                    Button button = Engine.Active<Button>().FirstOrDefault(b => b.name == arg && b.IsInteractable());
                    if (button == null) { Console.WriteLine("  no button " + arg + " to click"); continue; }
                    Handle(button.onClick.Invoke);
                    Engine.Step();
                    break;
                case "set":
                    Slider slider = space < 0 ? null : GameObject.Find(arg.Substring(0, space))?.GetComponent<Slider>();
                    if (slider == null || !slider.IsInteractable()) { Console.WriteLine("  no slider in '" + arg + "'"); continue; }
                    Handle(() => slider.value = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture));
                    Engine.Step();
                    break;
                case "key":
                    Engine.PressKey(Enum.Parse<KeyCode>(arg));
                    Engine.Step();
                    break;
                case "axis":
                    if (space < 0) { Console.WriteLine("  axis NAME VALUE"); continue; }
                    Engine.SetAxis(arg.Substring(0, space), float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture));
                    Engine.Step();
                    break;
                case "step":
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "load":
                    SceneManager.LoadScene(int.Parse(arg));
                    Engine.Step();
                    break;
                case "room":
                    bool? delivered;
                    // A field that doesn't parse is logged as the engine logs an exception.
                    try { delivered = Room(arg); }
                    catch (FormatException e) { Debug.LogException(e); break; }
                    if (delivered == null) { Console.WriteLine("  room events: connect, invite, leave, message TYPE FIELD..."); continue; }
                    if (delivered == false) { Console.WriteLine("  the game is in no room for that"); continue; }
                    Engine.Step();
                    break;
                case "show":
                    before = new Dictionary<string, string>();
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("  commands: " + Commands);
                    continue;
            }
            Report(before);
        }
        if (Engine.QuitRequested) Console.WriteLine("The game quit.");
    }
}
