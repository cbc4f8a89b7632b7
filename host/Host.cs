// The console host, in place of Unity's player: it starts the game at build index 0, reads one
// command a line, runs frames on the engine's stand-in and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Each frame advances 1/60 of a second, so "wait 1" runs Math.Round(1 / FrameTime) = 60 frames
    /// and "wait 0.25" runs 15.
    /// </summary>
    const float FrameTime = 1 / 60f;
    /// <summary>
    /// The text last printed for each label; Frame prints a label only when its text differs from
    /// this, and a label never printed counts as empty, so a new label with no text prints nothing.
    /// </summary>
    readonly Dictionary<TMP_Text, string> shown = new Dictionary<TMP_Text, string>();

    public static void Main()
    {
        Host host = new Host();
        string line;
        // Stops at the end of the input, or once the game has asked to quit even with lines left.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            host.Run(line);
    }

    public Host()
    {
        Scenes.Register();
        Engine.Start(0);
        // One frame runs right away, so the first scene's Awake, Start and first Update happen and
        // its labels print before any command is read.
        Frame();
    }

    public void Run(string line)
    {
        // Split with a count of 2 keeps everything after the first space as one argument: "type
        // hello  world" types "hello  world" with its spacing kept in rest, while name is trimmed
        // for lookups.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        string name = rest.Trim();
        switch (words[0])
        {
            case "":
                break;
            case "click":
                Deliver(name, Click);
                break;
            case "hover":
                Point<IPointerEnterHandler>(name, h => h.OnPointerEnter(new PointerEventData()));
                break;
            case "leave":
                Point<IPointerExitHandler>(name, h => h.OnPointerExit(new PointerEventData()));
                break;
            case "key":
                // IsDefined also turns away a number that TryParse accepts but that no KeyCode
                // has; the key is queued by Press and reads as pressed only in the frame that
                // follows.
                if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
                    Console.WriteLine("no key " + name);
                else
                {
                    Engine.Press(key);
                    Frame();
                }
                break;
            case "type":
                // Text goes to the first input field found with the focus; nothing else picks one.
                TMP_InputField field = Array.Find(UnityEngine.Object.FindObjectsOfType<TMP_InputField>(), f => f.isFocused);
                if (field is null)
                    Console.WriteLine("no input field has the focus");
                else
                {
                    field.text += rest;
                    // The caret is put after the added text, where typing would leave it.
                    field.caretPosition = field.text.Length;
                    Frame();
                }
                break;
            case "wait":
                // Parsed in the invariant culture, so "0.5" works on any locale; the frame count
                // is rounded, so "wait 0.5" runs 30 frames and anything under half a frame runs
                // none.
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    Console.WriteLine("not a number of seconds: " + name);
                else
                    for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.QuitRequested; i++)
                        Frame();
                break;
            case "show":
                Show(name);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    void Frame()
    {
        Engine.Frame(FrameTime);
        foreach (GameObject go in Engine.Objects)
        {
            // Labels on inactive objects are skipped without touching shown, so a label changed
            // while hidden prints when it shows again, while one hidden and shown with the same
            // text does not.
            TMP_Text text = go.activeInHierarchy ? go.GetComponent<TMP_Text>() : null;
            if (text != null && (shown.GetValueOrDefault(text) ?? "") != text.text)
            {
                shown[text] = text.text;
                Console.WriteLine(text.name + ": " + text.text);
            }
        }
    }

    static GameObject Active(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go is null)
            Console.WriteLine("no active object " + name);
        return go;
    }

    /// <summary>The object is looked up now; what the pointer does to it runs inside the next frame.</summary>
    void Deliver(string name, Action<GameObject> deliver)
    {
        GameObject go = Active(name);
        if (go is null)
            return;
        // Only one pointer action waits at a time; Frame runs it straight away, so its effect is
        // printed before the next command is read.
        Engine.Point(() => deliver(go));
        Frame();
    }

    /// <summary>
    /// The press goes to what is drawn on top: the last active descendant that handles it, else the
    /// object itself. An object whose Image takes no raycasts is not reached.
    /// </summary>
    static void Click(GameObject go)
    {
        // An object without an Image gives null here, which is not false, so it can still be
        // clicked.
        if (go.GetComponent<Image>()?.raycastTarget == false)
            return;
        // Without a handling descendant the press goes to the object itself; handlers and the
        // wired action both go to the chosen target, so a button's own action does not run when a
        // descendant takes the press.
        GameObject target = Top(go.transform) ?? go;
        foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>())
            h.OnPointerDown(new PointerEventData());
        // The OnPointerDown handlers run before the wired action.
        if (Scenes.actions.TryGetValue(target, out Action action))
            action();
    }

    static GameObject Top(Transform t)
    {
        GameObject top = null;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (!child.activeSelf)
                continue;
            if (child.GetComponent<IPointerDownHandler>() != null)
                top = child;
            // Later children and deeper descendants replace earlier finds, so the last active
            // handler in depth-first order wins: with children A (a handler) and B, whose child C
            // also handles, C is chosen. Inactive children and everything below them are skipped.
            top = Top(child.transform) ?? top;
        }
        return top;
    }

    /// <summary>
    /// Enter and exit go only to components on the named object itself, not to its children.
    /// </summary>
    void Point<T>(string name, Action<T> call) => Deliver(name, go =>
    {
        foreach (T h in go.GetComponents<T>())
            call(h);
    });

    static void Show(string name)
    {
        if (name == "")
        {
            Scene scene = SceneManager.GetActiveScene();
            Console.WriteLine(FormattableString.Invariant($"scene {scene.name} ({scene.buildIndex}), timeScale {Time.timeScale}"));
            // Active root objects by name, in order of first appearance, with a count when names
            // repeat, such as "Button x3".
            foreach (var same in Engine.Objects.Where(g => g.activeInHierarchy && g.transform.parent is null).GroupBy(g => g.name))
                Console.WriteLine(same.Count() > 1 ? same.Key + " x" + same.Count() : same.Key);
            return;
        }
        // Any active object of that name, root or child, is described together with its active
        // subtree.
        GameObject[] found = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();
        if (found.Length == 0)
            Console.WriteLine("no active object " + name);
        foreach (GameObject go in found)
            Describe(go, "");
    }

    static void Describe(GameObject go, string indent)
    {
        Console.WriteLine(indent + go.name + " at " + go.transform.position + " scale " + go.transform.localScale
            + string.Concat(go.GetComponents<Component>().Select(State)));
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf)
                Describe(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    /// <summary>
    /// The first matching case wins, so RectTransform comes before Transform and a plain Transform
    /// adds nothing; formatting is invariant, so decimals print with points.
    /// </summary>
    static string State(Component c) => FormattableString.Invariant(c switch
    {
        TMP_Text t => $" | text \"{t.text}\" {t.color}",
        TMP_InputField f => $" | input \"{f.text}\"",
        Image i => $" | Image {i.color} {i.sprite?.name}",
        SpriteRenderer r => $" | SpriteRenderer {r.color} {r.sprite?.name}",
        RectTransform r => $" | anchored {r.anchoredPosition}",
        Transform => $"",
        Animator a => $" | Animator {a.state} speed {a.speed}",
        ParticleSystem p => $" | particles rate {p.emission.rateOverTime.constant} {p.main.startColor.color} lifetime {p.main.startLifetime.constant}",
        Canvas v => $" | Canvas order {v.sortingOrder}",
        Volume v => $" | Volume {v.profile?.name}",
        _ => $" | {c.GetType().Name}",
    });
}
