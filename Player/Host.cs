// Drives the engine stand-in as Unity's player would: builds each scene's objects when it loads,
// turns typed commands into frames and input, and prints what a screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs one program instance for scripted play: every log line and every output line goes through
/// the same output callback.
/// </summary>
public class Host
{
    readonly Action<string> _output;
    public bool Quitting => Application.quitRequested;

    public Host(string dataFolder, Action<string> output)
    {
        _output = output;
        Engine.Reset();
        Directory.CreateDirectory(dataFolder);
        // The data folder is turned into an absolute path against the working directory as it is
        // at construction.
        Application.persistentDataPath = System.IO.Path.GetFullPath(dataFolder);
        Engine.LogWriter = output;
        // Each loaded scene is first announced, then built, so its name comes before anything its
        // objects log while they are built.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            output("scene " + scene.name);
            Scenes.Build(scene.name);
        };
    }

    public void Start(string scene)
    {
        // A level opened by name plays that level.
        if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int level)) MainGameSetup.Setup(0, level - 1);
        SceneManager.LoadScene(scene);
        // One frame runs so the new scene has updated once before the first command.
        Engine.Frame();
    }

    public void Quit()
    {
        Engine.SendToAll("OnApplicationQuit");
    }

    public void Do(string line)
    {
        // Repeated spaces give no empty arguments; a blank line does nothing. An argument a
        // command reads but the line lacks throws.
        var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "wait": Engine.Run(F(1)); break;
            case "click":
                // With no active event system nothing matches, and the click ends in the warning.
                // The optional count is 1-based: "click Play 2" takes the second live,
                // interactable button named Play.
                var buttons = Live<Button>().Where(b => b.name == a[1] && b.IsInteractable() && InputOn).ToArray();
                int n = a.Length > 2 ? int.Parse(a[2]) : 1;
                if (n > buttons.Length) { _output("warning no button " + a[1]); break; }
                buttons[n - 1].onClick.Invoke();
                Engine.Frame();
                break;
            case "toggle": Find<Toggle>(a[1], t => t.isOn = a[2] == "on"); break;
            case "slide": Find<Slider>(a[1], s => s.value = F(2)); break;
            // "key a+b" presses every part before a single frame, so they arrive together.
            case "key": foreach (var b in a[1].Split('+')) Input.PressButton(b); Engine.Frame(); break;
            // A tap is held for exactly one frame.
            case "tap": Touch(Half(a[1]), Engine.FrameTime); break;
            case "hold": Touch(Half(a[1]), F(2)); break;
            case "point": Touch(new Vector2(F(1), Screen.height - F(2)), F(3)); break; // a GUI point: y from the top
            case "fingers":
                // Finger i touches at x = 200 + 300·i, y = 500: "fingers 3 1" holds (200,500),
                // (500,500) and (800,500) for one second, then lifts all of them.
                for (int i = 0; i < int.Parse(a[1]); i++) Input.BeginTouch(i, new Vector2(200 + 300 * i, 500));
                Engine.Run(F(2));
                for (int i = 0; i < int.Parse(a[1]); i++) Input.EndTouch(i);
                Engine.Frame();
                break;
            // Anything but "left" swipes right.
            case "swipe": Swipe(a[1] == "left" ? -1 : 1); break;
            case "submit": Send(ExecuteEvents.submitHandler, new BaseEventData(EventSystem.current)); break;
            case "cancel": Send(ExecuteEvents.cancelHandler, new BaseEventData(EventSystem.current)); break;
            case "move":
                Send(ExecuteEvents.moveHandler, new AxisEventData(EventSystem.current) { moveDir = a[1] == "left" ? MoveDirection.Left : MoveDirection.Right });
                break;
            case "background":
                // The app is paused for one frame, then resumed, and the resume gets a frame of
                // its own.
                Engine.SendToAll("OnApplicationPause", true, true);
                Engine.Frame();
                Engine.SendToAll("OnApplicationPause", false, true);
                Engine.Frame();
                break;
            case "show": foreach (var l in Show()) _output(l); break;
            case "quit": Application.Quit(); break;
            default: _output("warning unknown command " + a[0]); break;
        }
    }

    // Clicks and events need the scene's event system, on.
    static bool InputOn => EventSystem.current != null && EventSystem.current.isActiveAndEnabled;

    /// <summary>
    /// Components that are not Behaviours always count; Behaviours count only while enabled.
    /// </summary>
    static IEnumerable<T> Live<T>() where T : Component => Engine.Components<T>().Where(c => !(c is Behaviour b) || b.enabled);

    void Find<T>(string name, Action<T> action) where T : Component
    {
        // Only the first live match by name is used. The change is followed by one frame.
        var c = Live<T>().FirstOrDefault(x => x.name == name);
        if (c == null) { _output("warning no " + typeof(T).Name.ToLowerInvariant() + " " + name); return; }
        action(c);
        Engine.Frame();
    }

    /// <summary>
    /// The centre of the left or right half: on an 800×600 screen, (200,300) or (600,300). Anything
    /// but "left" means right.
    /// </summary>
    static Vector2 Half(string side) => new Vector2(side == "left" ? Screen.width * 0.25f : Screen.width * 0.75f, Screen.height * 0.5f);

    static void Touch(Vector2 at, float seconds)
    {
        Input.BeginTouch(0, at);
        Engine.Run(seconds);
        Input.EndTouch(0);
        Engine.Frame();
    }

    static void Send<T>(ExecuteEvents.EventFunction<T> handler, BaseEventData data) where T : IEventSystemHandler
    {
        // Events go to the selected object. With input off nothing is sent, but the frame still
        // runs.
        if (InputOn) ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, data, handler);
        Engine.Frame();
    }

    // A finger drags the scroll view a tenth of the screen over twenty frames.
    static void Swipe(int direction)
    {
        var scroll = Live<ScrollRect>().FirstOrDefault();
        // Without a scroll view or active input no frame runs at all.
        if (scroll == null || !InputOn) return;
        var data = new PointerEventData(EventSystem.current) { position = new Vector2(Screen.width / 2, Screen.height / 2) };
        ExecuteEvents.Execute(scroll.gameObject, data, ExecuteEvents.beginDragHandler);
        for (int i = 0; i < 20; i++)
        {
            // Each step is width/200, and twenty steps make width/10. On a 1000-wide screen that
            // is 5 pixels a frame and 100 in all, starting from the centre.
            data.position += new Vector2(direction * Screen.width / 200f, 0);
            ExecuteEvents.Execute(scroll.gameObject, data, ExecuteEvents.dragHandler);
            Engine.Frame();
        }
        ExecuteEvents.Execute(scroll.gameObject, data, ExecuteEvents.endDragHandler);
        Engine.Frame();
    }

    public IEnumerable<string> Show()
    {
        yield return "scene " + SceneManager.GetActiveScene().name;
        foreach (var c in Engine.Components<Component>())
        {
            // && binds before ||: a disabled Behaviour, or anything under a hidden panel, is
            // skipped. Types other than the four below print nothing.
            if (c is Behaviour b && !b.enabled || !Seen(c.transform)) continue;
            switch (c)
            {
                // Newlines are escaped so each text stays on one output line.
                case Text t: yield return "text " + Path(c.transform) + ": " + t.text.Replace("\n", "\\n"); break;
                case Button bt: yield return "button " + Path(c.transform) + (bt.IsInteractable() ? "" : " disabled"); break;
                case Toggle tg: yield return "toggle " + Path(c.transform) + (tg.isOn ? " on" : " off"); break;
                // Up to two decimals with trailing zeros dropped: 0.5 prints "0.5" and 1 prints
                // "1".
                case Slider s: yield return "slider " + Path(c.transform) + " " + s.value.ToString("0.##", CultureInfo.InvariantCulture); break;
            }
        }
        foreach (var l in Scenes.ShowLevel()) yield return l;
        foreach (var l in Scenes.ShowIconCreator()) yield return l;
    }

    // Hidden panels (a CanvasGroup at alpha 0 above) are not on screen.
    static bool Seen(Transform t) => t == null || (t.GetComponent<CanvasGroup>() is not CanvasGroup g || g.alpha > 0) && Seen(t.parent);

    /// <summary>
    /// The names from the root down, joined by "/", as in "HUD/TopBar/Time".
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
