// A small working replacement for the NGUI widgets that the game's UI scripts use: sprites, labels
// and sliders hold what is set on them (nothing is drawn), and TweenPosition moves an object.
using System;
using UnityEngine;

public class UISprite : Component
{
    public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : Component
{
    public string text;
}

public class UISlider : Component
{
    public float sliderValue;
}

/// <summary>
/// Moves its object's localPosition from where it stood to the target over the duration, in real
/// time, so that it also runs while Time.timeScale is 0.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float duration;
    float startTime;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.startTime = Time.realtimeSinceStartup;
        return tween;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(from, to, Math.Min(1f, (Time.realtimeSinceStartup - startTime) / duration));
    }
}
