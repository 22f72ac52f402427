// Replacement for GoKit, the tween library: a small working version of the parts the game calls.
// Tweens run each frame from the Go component that the first tween creates; they set the named
// property or field of their target with their easing, iterations and loop type, and call their
// completion handler at the end. A tween whose target's object is gone is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This stub defines only three ease types; GoKit defines many more.
/// </summary>
public enum GoEaseType { Linear, CubicOut, ElasticInOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

public class Go : MonoBehaviour
{
    static Go _instance;
    readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        tween.play();
        return tween;
    }

    internal static void addTween(AbstractGoTween tween)
    {
        if (_instance == null)
        {
            GameObject host = new GameObject("GoKit");
            DontDestroyOnLoad(host);
            _instance = host.AddComponent<Go>();
        }
        if (!_instance._tweens.Contains(tween))
            _instance._tweens.Add(tween);
    }

    internal static void removeTween(AbstractGoTween tween)
    {
        _instance?._tweens.Remove(tween);
    }

    void Update()
    {
        foreach (AbstractGoTween tween in _tweens.ToList())
        {
            if (!tween.alive)
                _tweens.Remove(tween);
            else if (tween.isPlaying)
                tween.goTo(tween.elapsed + Time.deltaTime);
        }
    }
}

public abstract class AbstractGoTween
{
    public bool autoRemoveOnComplete = true;
    internal bool isPlaying;
    internal float elapsed;
    Action<AbstractGoTween> _onComplete;

    public float duration { get; protected set; }

    internal abstract bool alive { get; }

    internal abstract void apply(float time);

    public AbstractGoTween setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public void play()
    {
        isPlaying = true;
        Go.addTween(this);
    }

    /// <summary>
    /// skipDelay is ignored here, since this stub's tweens have no delay; in GoKit it decides
    /// whether a restart skips the tween's delay.
    /// </summary>
    public void restart(bool skipDelay = true)
    {
        elapsed = 0;
        apply(0);
        play();
    }

    public void complete()
    {
        goTo(duration);
    }

    public void destroy()
    {
        isPlaying = false;
        Go.removeTween(this);
    }

    internal void goTo(float time)
    {
        elapsed = Math.Min(time, duration);
        apply(elapsed);
        if (elapsed < duration)
            return;
        isPlaying = false;
        _onComplete?.Invoke(this);
        if (autoRemoveOnComplete)
            Go.removeTween(this);
    }
}

public class GoTween : AbstractGoTween
{
    readonly object _target;
    readonly float _iterationDuration;
    readonly GoTweenConfig _config;
    bool _started;

    public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
    {
        _target = target;
        _iterationDuration = duration;
        _config = config;
        this.duration = duration * config.iterations;
        setOnCompleteHandler(onComplete);
    }

    internal override bool alive
    {
        get
        {
            GameObject owner = (_target as Component)?.gameObject ?? _target as GameObject;
            return owner == null || !owner.destroyed;
        }
    }

    internal override void apply(float time)
    {
        if (!_started)
        {
            _started = true;
            foreach (GoTweenProperty property in _config.properties)
                property.begin(_target);
        }
        int iteration = _iterationDuration <= 0 ? _config.iterations - 1 : Math.Min((int)(time / _iterationDuration), _config.iterations - 1);
        float t = _iterationDuration <= 0 ? 1 : Math.Min(1, (time - iteration * _iterationDuration) / _iterationDuration);
        if (_config.loopType == GoLoopType.PingPong && iteration % 2 == 1)
            t = 1 - t;
        t = ease(_config.easeType, t);
        foreach (GoTweenProperty property in _config.properties)
            property.set(_target, t);
    }

    static float ease(GoEaseType type, float t)
    {
        switch (type)
        {
            case GoEaseType.CubicOut:
                return 1 - (1 - t) * (1 - t) * (1 - t);
            case GoEaseType.ElasticInOut:
                if (t <= 0 || t >= 1)
                    return t;
                const float period = 0.45f, shift = period / 4;
                t = t * 2 - 1;
                float wave = (float)Math.Sin((t - shift) * 2 * Math.PI / period);
                return t < 0 ? -0.5f * (float)Math.Pow(2, 10 * t) * wave : 0.5f * (float)Math.Pow(2, -10 * t) * wave + 1;
            default:
                return t;
        }
    }
}

public class GoTweenChain : AbstractGoTween
{
    readonly List<GoTween> _tweens = new List<GoTween>();

    public void append(GoTween tween)
    {
        _tweens.Add(tween);
        duration += tween.duration;
    }

    internal override bool alive
    {
        get { return _tweens.All(t => t.alive); }
    }

    /// <summary>Plays its tweens one after another.</summary>
    internal override void apply(float time)
    {
        float start = 0;
        foreach (GoTween tween in _tweens)
        {
            if (time >= start)
                tween.apply(Math.Min(time - start, tween.duration));
            start += tween.duration;
        }
    }
}

public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal GoEaseType easeType = GoEaseType.Linear;
    internal GoLoopType loopType;
    internal int iterations = 1;

    public GoTweenConfig floatProp(string propertyName, float endValue)
    {
        return add(propertyName, endValue, false);
    }

    public GoTweenConfig intProp(string propertyName, int endValue)
    {
        return add(propertyName, endValue, false);
    }

    public GoTweenConfig colorProp(string propertyName, Color endValue)
    {
        return add(propertyName, endValue, false);
    }

    public GoTweenConfig scale(float endValue)
    {
        return add("localScale", new Vector3(endValue, endValue, endValue), false);
    }

    internal GoTweenConfig position(Vector3 endValue, bool isRelative)
    {
        return add("position", endValue, isRelative);
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    /// <summary>
    /// GoKit treats -1 iterations as endless. Here it makes duration negative, so the tween
    /// completes on its first step.
    /// </summary>
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }

    GoTweenConfig add(string name, object endValue, bool isRelative)
    {
        properties.Add(new GoTweenProperty { name = name, end = endValue, relative = isRelative });
        return this;
    }
}

/// <summary>One property or field of the target, from its value when the tween starts to its end value.</summary>
class GoTweenProperty
{
    internal string name;
    internal object start, end;
    internal bool relative;
    MemberInfo _member;

    internal void begin(object target)
    {
        _member = (MemberInfo)target.GetType().GetProperty(name) ?? target.GetType().GetField(name);
        start = _member is PropertyInfo property ? property.GetValue(target) : ((FieldInfo)_member).GetValue(target);
        if (relative)
            end = (Vector3)start + (Vector3)end;
    }

    internal void set(object target, float t)
    {
        object value;
        if (start is Vector3 a)
            value = a + ((Vector3)end - a) * t;
        else if (start is Color c)
        {
            Color e = (Color)end;
            value = new Color(c.r + (e.r - c.r) * t, c.g + (e.g - c.g) * t, c.b + (e.b - c.b) * t, c.a + (e.a - c.a) * t);
        }
        else if (start is int i)
            value = (int)Math.Round(i + ((int)end - i) * t);
        else
            value = (float)start + ((float)end - (float)start) * t;
        if (_member is PropertyInfo property)
            property.SetValue(target, value);
        else
            ((FieldInfo)_member).SetValue(target, value);
    }
}

public static class GoKitTweenExtensions
{
    public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
    {
        return Go.to(self, duration, new GoTweenConfig().position(endValue, isRelative));
    }
}
