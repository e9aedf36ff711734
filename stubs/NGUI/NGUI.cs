// Stand-in for the NGUI UI library (not NGUI itself): the widgets keep the fields the code sets, and
// the tweens and the sprite animation really run over game time once enabled. A finished tween sends
// callWhenFinished to eventReceiver, as NGUI's tween end event does; scene files set both. Where an
// animation event passes an object (Destory_Fade), eventParameter is sent in place of the tween.
using System.Collections.Generic;
using UnityEngine;

[StandIn]
public class UIAtlas : MonoBehaviour { }

[StandIn]
public class UIWidget : MonoBehaviour {
    public int depth;
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

[StandIn]
public class UISprite : UIWidget {
    public string spriteName;
    public UIAtlas atlas;
    public float fillAmount = 1f;
}

[StandIn]
public class UILabel : UIWidget {
    public string text = "";
    public int maxLineCount;
}

[StandIn]
public abstract class UITweener : MonoBehaviour {
    public enum Style { Once, Loop, PingPong }
    public Style style;
    public float duration = 1f, delay;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public GameObject eventParameter;
    float fFactor, fStart = -1f;
    int iDirection = 1;

    protected abstract void Sample(float f);

    void Update() {
        if (fStart < 0f) fStart = Time.time + delay;
        if (Time.time < fStart) return;
        fFactor += iDirection * Time.deltaTime / Mathf.Max(duration, 0.0001f);
        if (style == Style.Loop && fFactor > 1f) fFactor -= 1f;
        else if (style == Style.PingPong && (fFactor > 1f || fFactor < 0f)) {
            fFactor = fFactor > 1f ? 2f - fFactor : -fFactor;
            iDirection = -iDirection;
        }
        bool bEnd = style == Style.Once && (fFactor >= 1f || fFactor <= 0f);
        fFactor = Mathf.Clamp01(fFactor);
        Sample(fFactor);
        if (!bEnd) return;
        enabled = false;
        fStart = -1f;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, eventParameter != null ? (object)eventParameter : this);
    }

    public void ResetToBeginning() {
        fStart = -1f;
        fFactor = iDirection < 0 ? 1f : 0f;
        Sample(fFactor);
    }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward) {
        iDirection = forward ? 1 : -1;
        enabled = true;
    }
}

public class TweenAlpha : UITweener {
    public float from = 1f, to = 1f;
    protected override void Sample(float f) {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener {
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener {
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

/// <summary>Shows the sprite names of frames one after another, framesPerSecond a second.</summary>
[StandIn]
public class UISpriteAnimation : MonoBehaviour {
    public int framesPerSecond = 30;
    public bool loop = true;
    public string[] frames = new string[0];
    float fTime;
    int iIndex;
    bool bActive = true;

    void Update() {
        if (!bActive || frames.Length == 0) return;
        fTime += Time.deltaTime;
        if (fTime < 1f / framesPerSecond) return;
        fTime = 0f;
        if (++iIndex >= frames.Length) {
            if (!loop) { bActive = false; return; }
            iIndex = 0;
        }
        UISprite s = GetComponent<UISprite>();
        if (s != null) s.spriteName = frames[iIndex];
    }
    public void ResetToBeginning() { iIndex = 0; fTime = 0f; bActive = true; }
    public void Play() { bActive = true; }
    public void Pause() { bActive = false; }
}
