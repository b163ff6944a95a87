// The start: does the engine's part for the game and no more. It registers a builder for each of the three
// scenes, loads scene 0, runs frames of 1/30 s of simulated time and feeds the typed commands as the
// player's input, one a line, until the input ends. A line that starts with # is a comment.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Engine.Register(0, Scenes.Menu);
        Engine.Register(1, Scenes.Run);
        Engine.Register(2, Scenes.Bathroom);
        SceneManager.LoadScene(0);
        Frames(3);
        for (string line; (line = input.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (words[0].StartsWith("#")) continue;
            try { Command(words); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("? " + e.Message); }
            if (words[0] != "show") Frames(1);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait": Frames((int)Math.Round(Number(w[1]) / Engine.FrameTime)); break;
            case "show": Show(Find(w[1])); break;
            case "tap": Press(Find(w[1]), null); break;
            case "drag": Press(Find(w[1]), new Vector3(Number(w[2]), Number(w[3]))); break;
            case "swipe": Swipe(Number(w[1]), Number(w[2]), Number(w[3])); break;
            default: Find(w[0]).SendMessage(w[1], w.Length > 2 ? Argument(w[2]) : null); break;
        }
    }

    static object Argument(string word)
    {
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return word;
    }

    /// <summary>By name or path (a/b/c), #n for the nth object of that name; inactive objects too.</summary>
    static GameObject Find(string spec)
    {
        string[] parts = spec.Split('#');
        string[] path = parts[0].Split('/');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject[] found = Engine.Objects.Where(g => Matches(g.transform, path, path.Length - 1)).ToArray();
        if (n < 1 || found.Length < n) throw new ArgumentException(spec + " not found");
        return found[n - 1];
    }

    static bool Matches(Transform t, string[] path, int i) => t != null && t.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));

    /// <summary>
    /// Pointer down on the object where it is on screen, then, for a drag, the pointer moves to the end over
    /// a second and stays there a second; then pointer up. An EventTrigger gets pointer events, others the
    /// mouse messages.
    /// </summary>
    static void Press(GameObject go, Vector3? end)
    {
        bool ui = go.GetComponent<EventTrigger>() != null;
        Vector3 start = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.mousePosition = start;
        Pointer(go, ui ? "OnPointerDown" : "OnMouseDown", ui);
        Frames(1);
        for (int i = 1; end != null && i <= 60; i++)
        {
            Input.mousePosition = Vector3.Lerp(start, end.Value, i / 30f);
            Pointer(go, ui ? "OnDrag" : "OnMouseDrag", ui);
            Frames(1);
        }
        Pointer(go, ui ? "OnPointerUp" : "OnMouseUp", ui);
    }

    static void Pointer(GameObject go, string message, bool ui)
        => Engine.Send(go, message, ui ? new PointerEventData { position = Input.mousePosition } : null);

    /// <summary>A touch that begins at x,y1 and moves to x,y2 over ten frames.</summary>
    static void Swipe(float x, float y1, float y2)
    {
        for (int i = 0; i <= 10; i++)
        {
            var p = new Vector2(x, y1 + (y2 - y1) * i / 10);
            Input.mousePosition = p;
            Input.touches = new[] { new Touch { phase = i == 0 ? TouchPhase.Began : i == 10 ? TouchPhase.Ended : TouchPhase.Moved, position = p } };
            Frames(1);
        }
        Input.touches = new Touch[0];
    }

    static void Show(GameObject go)
    {
        string s = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " pos " + go.transform.position + " scale " + go.transform.localScale;
        if (go.GetComponent<Text>() is Text text) s += " text \"" + text.text + "\"";
        if (go.GetComponent<Image>() is Image image)
            s += " image " + (image.sprite != null ? image.sprite.name : "none") + " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + " raycast " + image.raycastTarget;
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r) s += " sprite " + (r.enabled ? "shown" : "hidden") + " " + r.color;
        if (go.GetComponent<Animator>() is Animator a) s += " animator " + a;
        if (go.GetComponent<SkeletonAnimation>() is SkeletonAnimation k) s += " animation " + k.AnimationName + " slots " + k.Skeleton;
        Console.WriteLine(s);
    }
}
