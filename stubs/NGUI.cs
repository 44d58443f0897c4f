// Stand-in for NGUI, the UI package that the game's views use: only the members that the scripts call.
// Widgets hold their text, sprite name and width; the grid lays its active children in a column; tweens
// move their value over their duration, frame by frame.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

/// <summary>
/// Has no members here, unlike NGUI's UIButton, which reacts to hover and press and raises onClick.
/// </summary>
public class UIButton : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
    public int depth;
}

/// <summary>
/// Only holds a target and never moves anything, unlike NGUI's SpringPanel, which springs its panel
/// toward the target each frame.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
}

public class UIScrollView : MonoBehaviour
{
    public bool disableDragIfFits;
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public float cellHeight = 200f;

    public void Reposition()
    {
        repositionNow = false;
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf) transform.GetChild(i).localPosition = new Vector3(0, -cellHeight * row++, 0);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor = 1f;

    public void PlayForward()
    {
        factor = 0f;
        if (duration <= 0f) Update();
    }

    protected void Update()
    {
        if (factor >= 1f) return;
        factor = duration <= 0f ? 1f : Mathf.Min(1f, factor + Time.deltaTime / duration);
        Sample(factor);
    }

    protected abstract void Sample(float factor);
}

public class TweenWidth : UITweener
{
    public int from, to;

    protected override void Sample(float factor)
    {
        GetComponent<UIWidget>().width = (int)Mathf.Lerp(from, to, factor);
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth tween = widget.GetComponent<TweenWidth>() ?? widget.gameObject.AddComponent<TweenWidth>();
        tween.from = widget.width;
        tween.to = width;
        tween.duration = duration;
        tween.PlayForward();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero, to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.PlayForward();
        return tween;
    }
}
