// Part of the start, not of the game: plays the engine's player. It registers the scenes, loads scene 0,
// runs frames, delivers taps as a finger on the screen would, and reads back what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>Starts the game from scene 0 and lets it settle for the given seconds.</summary>
    public static void Start(float seconds = 8f)
    {
        EngineHost.Reset();
        Build.Canvases.Clear();
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.RunSeconds(seconds);
    }

    /// <summary>
    /// Taps the active object with that name: its Button is clicked, its Toggle flipped; "name:Method"
    /// sends Method to its scripts instead. Returns false when nothing can take the tap.
    /// </summary>
    public static bool Tap(string tap, float seconds = 2f)
    {
        var parts = tap.Split(':');
        var go = GameObject.Find(parts[0]);
        var done = go != null;
        if (!done)
            Debug.Log("[host] tap " + tap + ": no active object of that name");
        else if (parts.Length > 1)
            go.SendMessage(parts[1]);
        else if (go.GetComponent<Button>() is Button b && b.interactable)
        {
            Select(go);
            b.onClick.Invoke();
        }
        else if (go.GetComponent<Toggle>() is Toggle t && t.interactable)
        {
            Select(go);
            t.isOn = !t.isOn;
        }
        else
        {
            Debug.Log("[host] tap " + tap + ": nothing to tap there");
            done = false;
        }
        EngineHost.RunSeconds(seconds);
        return done;
    }

    // A press on a button makes it the event system's selection, as in Unity.
    static void Select(GameObject go)
    {
        if (EventSystem.current != null)
            EventSystem.current.SetSelectedGameObject(go);
    }

    /// <summary>The active canvases, the texts they show, one line each, and the buttons and toggles that take a tap.</summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        foreach (var canvas in Build.Canvases.Where(c => c != null && c.activeInHierarchy))
        {
            s.AppendLine("[" + canvas.name + "]");
            foreach (var text in canvas.GetComponentsInChildren<Text>().Where(t => Owner(t) == canvas))
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                    s.AppendLine("  " + text.name + ": " + text.text);
            var buttons = canvas.GetComponentsInChildren<Selectable>().Where(b => (b is Button || b is Toggle) && b.interactable && Owner(b) == canvas).Select(b => b.name).ToArray();
            if (buttons.Length > 0)
                s.AppendLine("  buttons: " + string.Join(", ", buttons));
        }
        return s.ToString();
    }

    // The nearest canvas above a UI element: a nested canvas shows its own texts.
    static GameObject Owner(Component c)
    {
        var t = c.transform;
        while (!Build.Canvases.Contains(t.gameObject))
            t = t.parent;
        return t.gameObject;
    }
}
