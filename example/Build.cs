using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The few ways the scenes put objects together, as the editor would have saved them.
public static class Build
{
    public static GameObject Node(string name, Transform parent = null, bool active = true, string tag = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    public static Button Tap(string name, Transform parent, UnityAction onClick = null, bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        button.gameObject.AddComponent<Image>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // A message-style panel: child 0 holds child 0, the Text the scripts write, with children 0 to 2.
    public static GameObject Dialog(string name, Transform parent)
    {
        GameObject panel = Node(name, parent, false);
        Transform box = Node("Box", panel.transform).transform;
        Transform message = Label("Message", box).transform;
        for (int i = 0; i < 3; i++) Node("Icon" + i, message, false);
        for (int i = 1; i < 3; i++) Tap("Button" + i, box, null, i == 1);
        Tap("Close", panel.transform, () => panel.SetActive(false));
        return panel;
    }

    // The five bikes' stats at upgrade levels 0 to 5, the same in the showroom and on the road.
    public static BikeUpgrade Upgrades(GameObject bike, int index)
    {
        BikeUpgrade upgrade = bike.AddComponent<BikeUpgrade>();
        upgrade.MaxSpeed = Levels(100 + 20 * index, 10);
        upgrade.Acceleration = Levels(1500 + 250 * index, 100);
        upgrade.Handling = Levels(1 + 0.1f * index, 0.1f);
        upgrade.Brakeing = Levels(2500 + 250 * index, 200);
        return upgrade;
    }

    static float[] Levels(float start, float step)
    {
        var levels = new float[6];
        for (int i = 0; i < 6; i++) levels[i] = start + step * i;
        return levels;
    }
}
