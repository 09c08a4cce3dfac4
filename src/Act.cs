/*
 * Wraps uTools tween components as UI actions on a RectTransform. Each subclass keeps start and
 * end values and a duration from its constructor. On Play it adds a fresh tween component to the
 * target's GameObject, copies the shared ease and loop settings onto it and plays it forward. When
 * the tween reports completion it calls Finish; Stop only disables the tween, and Release destroys
 * the component and drops the RectTransform reference. SetEaseType and SetLoopStyle must be called
 * before Play, because their values are copied only at that moment.
 */
using UnityEngine;
using uTools;
class UIAct : Act
{
    /// <summary>
    /// Read once in each subclass's Play; changing it later does not affect a tween that is already
    /// running.
    /// </summary>
    public EaseType easeType;
    public LoopStyle loopStyle;
    public void SetEaseType(EaseType _easeType){
        this.easeType = _easeType;
    }
    public void SetLoopStyle(LoopStyle _loopStyle){
        this.loopStyle = _loopStyle;
    }
}

/// <summary>
/// UI改变颜色动作
/// </summary>
class UIActColor : UIAct
{
    private RectTransform m_rectTransform;
    private Color m_startColor;
    private Color m_endColor;
    private float m_duration;
    private uTweenColor m_tweenColor;

    public UIActColor(RectTransform _rectTransform, Color _startColor, Color _endColor, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startColor = _startColor;
        m_endColor = _endColor;
        m_duration = _duration;
    }

    public override void Play()
    {
        base.Play();
        // Every Play adds a new component, and the field keeps only the latest one, which is the
        // one Stop and Release act on.
        m_tweenColor = m_rectTransform.gameObject.AddComponent<uTweenColor>();
        m_tweenColor.easeType = easeType;
        m_tweenColor.loopStyle = loopStyle;
        m_tweenColor.from = m_startColor;
        m_tweenColor.to = m_endColor;
        m_tweenColor.duration = m_duration;
        // Completion of the tween routes control back into Finish through this listener.
        m_tweenColor.onFinished.AddListener(() =>
        {
            Finish();
        });
        m_tweenColor.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (m_tweenColor != null)
        {
            // Disabling leaves the component on the object until Release, and the null check
            // covers Stop being called before any Play.
            m_tweenColor.enabled = false;
        }
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        base.Release();
        if (m_tweenColor != null)
        {
            // Only the tween component is destroyed; the target GameObject stays.
            GameObject.Destroy(m_tweenColor);
        }
        m_rectTransform = null;
    }
}


/// <summary>
/// ui改变位置动作
/// </summary>
class UIActPosition : UIAct
{
    private RectTransform m_rectTransform;
    private Vector3 m_startPosition;
    private Vector3 m_endPosition;
    private float m_duration;
    private uTweenPosition m_tweenPosition;

    public UIActPosition(RectTransform _rectTransform, Vector3 _startPosition, Vector3 _endPosition, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startPosition = _startPosition;
        m_endPosition = _endPosition;
        m_duration = _duration;
    }

    public override void Play()
    {
        base.Play();
        m_tweenPosition = m_rectTransform.gameObject.AddComponent<uTweenPosition>();
        m_tweenPosition.easeType = easeType;
        m_tweenPosition.loopStyle = loopStyle;
        m_tweenPosition.from = m_startPosition;
        m_tweenPosition.to = m_endPosition;
        m_tweenPosition.duration = m_duration;
        m_tweenPosition.onFinished.AddListener(() =>
        {
            Finish();
        });
        m_tweenPosition.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (m_tweenPosition != null)
        {
            m_tweenPosition.enabled = false;
        }
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        base.Release();
        if (m_tweenPosition != null)
        {
            GameObject.Destroy(m_tweenPosition);
        }
        m_rectTransform = null;
    }
}



/// <summary>
/// UI 改变 缩放
/// </summary>
class UIActScale : UIAct
{
    private RectTransform m_rectTransform;
    private float m_startScale;
    private float m_endScale;
    private float m_duration;
    private uTweenScale m_tweenScale;

    public UIActScale(RectTransform _rectTransform, float _startScale, float _endScale, float _duration)
    {
        m_rectTransform = _rectTransform;
        m_startScale = _startScale;
        m_endScale = _endScale;
        m_duration = _duration;
    }

    public override void Play()
    {
        base.Play();
        m_tweenScale = m_rectTransform.gameObject.AddComponent<uTweenScale>();
        m_tweenScale.easeType = easeType;
        m_tweenScale.loopStyle = loopStyle;
        // A single float scales all three axes alike, e.g. a start of 0.5 gives (0.5, 0.5, 0.5).
        m_tweenScale.from = Vector3.one * m_startScale;
        m_tweenScale.to = Vector3.one * m_endScale;
        m_tweenScale.duration = m_duration;
        // Replacing the event with a new instance discards any listeners already on the
        // component's event, so only the Finish listener below is attached.
        m_tweenScale.onFinished = new UnityEngine.Events.UnityEvent();
        m_tweenScale.onFinished.AddListener(() =>
        {
            Finish();
        });
        m_tweenScale.Play(PlayDirection.Forward);
    }

    public override void Stop()
    {
        if (m_tweenScale != null)
        {
            m_tweenScale.enabled = false;
        }
        base.Stop();
    }

    public override void Finish()
    {
        base.Finish();
    }

    public override void Release()
    {
        base.Release();
        if (m_tweenScale != null)
        {
            GameObject.Destroy(m_tweenScale);
        }
        m_rectTransform = null;
    }
}
