// Part of the start, not of the game: the small toolkit the scene builders use to lay out a scene's objects
// and set the fields the editor would have set, before the objects wake up, as a scene load does.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    static readonly List<GameObject> roots = new List<GameObject>();
    static readonly List<bool> rootsActive = new List<bool>();

    /// <summary>The canvases of the loaded scenes, in creation order; the host prints the active ones.</summary>
    public static readonly List<GameObject> Canvases = new List<GameObject>();

    /// <summary>A GameObject; a root stays asleep until End() wakes the scene, as in a scene load.</summary>
    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
            rootsActive.Add(active);
        }
        else
        {
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
        }
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        var c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    public static GameObject Canvas(string name, GameObject parent = null, bool active = true)
    {
        var go = Go(name, parent, active);
        Canvases.Add(go);
        return go;
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        return Add<Text>(Go(name, parent, active), t => t.text = text);
    }

    public static Image Image(string name, GameObject parent, bool active = true)
    {
        return Add<Image>(Go(name, parent, active));
    }

    /// <summary>A button whose onClick calls the given methods, as its persistent listeners would.</summary>
    public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        var b = Add<Button>(Go(name, parent));
        Add<Image>(b.gameObject);
        foreach (var a in onClick)
            b.onClick.AddListener(a);
        return b;
    }

    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>Wakes the scene: each root that the scene holds active is activated, in order.</summary>
    public static void End()
    {
        for (var i = 0; i < roots.Count; i++)
            if (rootsActive[i] && roots[i] != null)
                roots[i].SetActive(true);
        roots.Clear();
        rootsActive.Clear();
    }
}
