// Stand-in for NGUI, the UI toolkit the game's scenes use, which no registry serves: the widgets,
// grid, tweens and tools that the scripts call, written from those calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100, height = 100;

    /// <summary>
    /// Fits the object's collider, if it has one, to the widget.
    /// </summary>
    public void ResizeCollider()
    {
        Collider box = GetComponent<Collider>();
        if (box)
            box.size = new Vector3(width, height, 1);
    }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIInput : MonoBehaviour
{
    public string value;

    /// <summary>
    /// Typed text arrives here.
    /// </summary>
    void OnInput(string text)
    {
        value += text;
    }
}

public class UI2DSpriteAnimation : MonoBehaviour { }

/// <summary>
/// Once enabled, it lays its active children out one cell apart, top down, on the next frame and
/// disables itself.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100;

    void Update()
    {
        int row = 0;
        foreach (Transform child in transform.children)
        {
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0, -cellHeight * row++, 0);
        }
        enabled = false;
    }
}

/// <summary>
/// Centers a scroll view on the clicked item; the stand-in has no scroll view to move.
/// </summary>
public class UICenterOnClick : MonoBehaviour
{
    public void Run_OnClick() { }
}

public static class NGUITools
{
    /// <summary>
    /// Detaches the children at once and destroys them.
    /// </summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t.children.ToArray())
        {
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}

/// <summary>
/// Moves its value between from and to over its duration while enabled, then disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    protected float factor;
    int direction = 1;

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int way)
    {
        direction = way;
        enabled = true;
    }

    void Update()
    {
        factor += direction * Time.deltaTime / duration;
        if (direction > 0 ? factor >= 1 : factor <= 0)
        {
            factor = direction > 0 ? 1 : 0;
            enabled = false;
        }
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(from + (to - from) * f); }
}

public class TweenAlpha : UITweener
{
    public float from, to = 1, value;

    protected override void Sample(float f) { value = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = new Vector3(1, 1, 1), value;

    protected override void Sample(float f) { value = from + (to - from) * f; }
}
