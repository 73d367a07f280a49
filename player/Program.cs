using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    public static void Main(string[] args)
    {
        // "--save" takes the next argument as the save folder. Without the flag, a "save" folder
        // under the working directory is used, made absolute by GetFullPath.
        int saveIndex = Array.IndexOf(args, "--save");
        Application.persistentDataPath = Path.GetFullPath(saveIndex >= 0 ? args[saveIndex + 1] : "save");
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("GameManager").AddComponent<GameManager>();
        // Steps at most 180 frames, waiting until the UI root exists, the loading cover no longer
        // blocks input and the game window is open. After 180 frames it carries on regardless.
        for (int f = 0; f < 180 && (UIRoot.Instance == null || Blocked() || WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game) == null); f++)
            EngineHost.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // drag needs an item name and a target name, click needs a name, and wait needs a
            // number of seconds. Other commands need only their own word.
            if (words.Length < (words[0] == "drag" ? 3 : words[0] == "click" || words[0] == "wait" ? 2 : 1)) { Console.WriteLine("missing argument: " + words[0]); continue; }
            switch (words[0])
            {
                case "click": if (Target(words[1]) is GameObject go) EngineHost.Click(go); break;
                case "drag": if (Target(words[1]) is GameObject item && Target(words[2]) is GameObject target) EngineHost.Drag(item, target); break;
                // Invariant culture makes "0.5" parse the same on every locale. This case uses
                // continue, so no extra frame is stepped after Run.
                case "wait": if (float.TryParse(words[1], System.Globalization.CultureInfo.InvariantCulture, out float seconds)) EngineHost.Run(seconds); else Console.WriteLine("not a number: " + words[1]); continue;
                case "show": Show(); break;
                case "pause": case "resume": EngineHost.ApplicationPause(words[0] == "pause"); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
            // One frame after each command lets its effects settle before the next line is read.
            EngineHost.Step();
        }
    }

    static bool Blocked() => UIRoot.Instance != null && UIRoot.Instance.m_LoadingBG.raycastTarget && UIRoot.Instance.m_LoadingBG.gameObject.activeInHierarchy;

    static List<(GameObject go, int depth)> Scene()
    {
        var list = new List<(GameObject, int)>();
        void Walk(Transform t, int depth)
        {
            // An inactive or flagged object hides its whole subtree from both Show and Target.
            if (!t.gameObject.activeSelf || t.gameObject.hideFlags != HideFlags.None) return;
            list.Add((t.gameObject, depth));
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), depth + 1);
        }
        foreach (var root in EngineHost.Roots)
            if (root != null) Walk(root.transform, 0);
        return list;
    }

    static bool TakesTaps(Image image) => image.enabled && image.raycastTarget;

    // A window under WindowRoot whose panel Image takes taps covers all that is drawn before it.
    static bool Panel(GameObject go) => go.transform.parent == UIRoot.Instance.m_WindowRoot && go.GetComponent<Image>() is Image p && TakesTaps(p);

    static GameObject Target(string name)
    {
        var scene = Scene().Select(e => e.go).ToList();
        // The last match in walk order is the one drawn on top, so duplicate names resolve to it.
        int i = scene.FindLastIndex(e => e.name == name);
        var go = i >= 0 ? scene[i] : null;
        var image = go != null ? go.GetComponent<Image>() : null;
        // Only panels later in the walk, drawn over the match, can cover it.
        var cover = scene.Skip(i + 1).FirstOrDefault(Panel);
        if (go == null) Console.WriteLine("no active object " + name);
        else if (Blocked()) Console.WriteLine("refused: input is blocked by m_LoadingBG");
        else if (image != null && !TakesTaps(image)) Console.WriteLine("refused: " + name + " is no raycast target");
        else if (cover != null) Console.WriteLine("refused: " + name + " is under " + cover.name);
        else return go;
        return null;
    }

    static void Show()
    {
        foreach (var (go, depth) in Scene())
        {
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            // Indent is two spaces per depth, text is quoted with newlines escaped, and the sprite
            // name goes in brackets.
            Console.WriteLine(new string(' ', depth * 2) + go.name
                + (text != null && text.enabled ? " \"" + text.text?.Replace("\n", "\\n") + "\"" : "")
                + (image != null && image.enabled && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        }
    }
}
