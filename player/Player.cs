// The host's part: starts the game on MainScreen, runs frames and takes typed commands, one a
// line. What lies under a Canvas that is not enabled, or under an inactive object, is neither
// shown nor clickable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    readonly TextWriter output;

    public Player(string dataDir, TextWriter output)
    {
        this.output = output;
        Host.Reset(dataDir);
        Scenes.Register();
        Host.LoadScene("MainScreen");
        Host.Step();
    }

    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? args[0] : "persistent", Console.Out);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                player.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Runs one command; each runs at least one frame, a click between Start and Update as in Unity.
    /// A scene that it loads runs its first frame too, as Unity draws a screen only after that.
    /// </summary>
    public void Execute(string line)
    {
        int loads = Host.SceneLoads;
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "click" && words.Length == 2) Host.Step(() => Click(words[1]));
        else if (command == "pick" && words.Length == 3 && int.TryParse(words[2], out int option)) Host.Step(() => Pick(words[1], option));
        else if (command == "toggle" && words.Length == 2) Host.Step(() => Flip(words[1]));
        else if (command == "key" && words.Length == 2 && words[1] == "escape")
        {
            Host.Press(KeyCode.Escape);
            Host.Step();
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Wait(seconds);
        else if (command == "show") Host.Step(Show);
        else
        {
            output.WriteLine("unknown command: " + line);
            Host.Step();
        }
        while (loads != Host.SceneLoads && !Host.QuitRequested)
        {
            loads = Host.SceneLoads;
            Host.Step();
        }
    }

    void Click(string name)
    {
        Button button = Find<Button>(name);
        if (button == null) return;
        // A click goes to an active button that lies on this one, such as a buy button.
        Button onTop;
        while ((onTop = Children(button.gameObject).Select(child => child.GetComponent<Button>()).FirstOrDefault(child => child != null && child.gameObject.activeSelf)) != null)
            button = onTop;
        if (button.interactable) button.onClick.Invoke();
        else output.WriteLine(button.name + " is not interactable");
    }

    void Pick(string name, int option)
    {
        Dropdown dropdown = Find<Dropdown>(name);
        if (dropdown == null) return;
        if (!dropdown.interactable) output.WriteLine(name + " is not interactable");
        else if (option < 0 || option >= dropdown.options.Count) output.WriteLine(name + " has no option " + option);
        else dropdown.value = option;
    }

    void Flip(string name)
    {
        Toggle toggle = Find<Toggle>(name);
        if (toggle == null) return;
        if (toggle.interactable) toggle.isOn = !toggle.isOn;
        else output.WriteLine(name + " is not interactable");
    }

    T Find<T>(string name) where T : Component
    {
        T found = ShownObjects().Where(go => go.name == name).Select(go => go.GetComponent<T>()).FirstOrDefault(component => component != null);
        if (found == null) output.WriteLine("no " + typeof(T).Name.ToLowerInvariant() + " named " + name + " is shown");
        return found;
    }

    static IEnumerable<GameObject> Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject);

    /// <summary>Active objects outside canvases that are not enabled, depth first; a clock's parts stay inside it.</summary>
    static List<GameObject> ShownObjects()
    {
        var shown = new List<GameObject>();
        var pending = new Stack<GameObject>(Host.Roots.Reverse());
        while (pending.Count > 0)
        {
            GameObject go = pending.Pop();
            Canvas canvas = go.GetComponent<Canvas>();
            if (!go.activeSelf || (canvas != null && !canvas.enabled)) continue;
            shown.Add(go);
            if (go.GetComponent<Clock>() == null)
                foreach (GameObject child in Children(go).Reverse()) pending.Push(child);
        }
        return shown;
    }

    /// <summary>Prints texts, dropdowns, toggles, buttons, images, sprites and clocks on the screen.</summary>
    void Show()
    {
        foreach (GameObject go in ShownObjects())
        {
            string line = Describe(go);
            if (line != null) output.WriteLine(go.name + ": " + line);
        }
    }

    static string Describe(GameObject go)
    {
        string locked = go.GetComponent<Selectable>() is Selectable selectable && !selectable.interactable ? " (not interactable)" : "";
        if (go.GetComponent<Clock>() is Clock clock) return DescribeClock(clock);
        if (go.GetComponent<Button>() != null) return "button" + locked;
        if (go.GetComponent<Dropdown>() is Dropdown dropdown)
            return (dropdown.options.Count > 0 ? dropdown.options[dropdown.value].text : "") + " [" + string.Join(" | ", dropdown.options.Select(o => o.text)) + "]" + locked;
        if (go.GetComponent<Toggle>() is Toggle toggle) return (toggle.isOn ? "on" : "off") + locked;
        if (go.GetComponent<Text>() is Text text) return text.text.Replace("\n", " / ");
        if (go.GetComponent<Image>() is Image image) return "image " + image.sprite?.name;
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            return "sprite " + sprite.sprite?.name + ", " + sprite.color + ", rotation " + sprite.transform.rotation.eulerAngles.z;
        return null;
    }

    /// <summary>The shown face, its background colour, the visible labels in slot order and the hand's angle.</summary>
    static string DescribeClock(Clock clock)
    {
        GameObject face = clock.Rectangle.activeSelf ? clock.Rectangle : clock.Circle;
        if (!face.activeSelf) return null;
        var labels = Enumerable.Range(2, 8).Select(slot => face.transform.GetChild(slot).GetChild(1))
            .Select(label => label.gameObject.activeSelf ? label.GetComponent<TextMesh>().text : "_");
        Transform hand = face.transform.GetChild(10);
        return face.name.ToLowerInvariant() + ", " + face.transform.GetChild(1).GetComponent<Renderer>().material.color
            + ", labels " + string.Join(" ", labels) + ", hand " + hand.rotation.eulerAngles.z;
    }
}
