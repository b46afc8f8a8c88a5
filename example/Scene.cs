using UnityEngine;

/// <summary>
/// The click binding that a Unity scene keeps on an NGUI button: OnClick sends method to target,
/// and opens a window if one is named.
/// </summary>
public class ClickBinding : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public string argument;
    public GameObject opens;

    /// <summary>
    /// SendMessage goes to the target's GameObject, so every component on it with that method is
    /// called, not only target. A null or destroyed target skips the message, and the window still
    /// opens.
    /// </summary>
    void OnClick()
    {
        if (target)
            target.gameObject.SendMessage(method, argument);
        if (opens)
            opens.SetActive(true);
    }
}

/// <summary>
/// Marks a window for the screen print.
/// </summary>
public class Window : MonoBehaviour { }

/// <summary>
/// Helpers that build scene objects in code, with blank placeholder art.
/// </summary>
public static class Scene
{
    /// <summary>
    /// y is always 0. Only x and z are placed, relative to the parent.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    public static T Add<T>(GameObject parent, string name, float x = 0, float z = 0) where T : Component, new()
    {
        return Child(parent, name, x, z).AddComponent<T>();
    }

    /// <summary>
    /// An inactive object's components do not wake until it is activated.
    /// </summary>
    public static GameObject Hidden(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Window(GameObject parent, string name)
    {
        GameObject go = Hidden(parent, name);
        go.AddComponent<Window>();
        return go;
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    public static UIWidget Widget(GameObject parent, string name, int width, int height)
    {
        UIWidget widget = Add<UIWidget>(parent, name);
        widget.width = width;
        widget.height = height;
        return widget;
    }

    public static ClickBinding Bind(GameObject go, MonoBehaviour target, string method, string argument = null)
    {
        ClickBinding button = go.AddComponent<ClickBinding>();
        button.target = target;
        button.method = method;
        button.argument = argument;
        return button;
    }

    public static ClickBinding Button(GameObject parent, string name, MonoBehaviour target, string method, string argument = null)
    {
        return Bind(Child(parent, name), target, method, argument);
    }

    public static Collider Box(GameObject go, float size)
    {
        Collider box = go.AddComponent<Collider>();
        // The height is fixed at 2 and only the footprint follows size.
        box.size = new Vector3(size, 2, size);
        return box;
    }

    public static Sprite Art(string name)
    {
        // Every sprite gets its own blank texture with the same name.
        return new Sprite { name = name, texture = new Texture { name = name } };
    }

    public static T Disabled<T>(GameObject go) where T : Behaviour, new()
    {
        T behaviour = go.AddComponent<T>();
        behaviour.enabled = false;
        return behaviour;
    }
}
