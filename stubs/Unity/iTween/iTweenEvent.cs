// Stand-in for iTweenEvent (named tween presets on GameObjects) with the project's GetEventInChildren.
// Nothing moves: a played tween finishes on the next frame, then its "oncomplete" method is called by
// name on its "oncompletetarget" (default: its own object) with "oncompleteparams" if given.
// Views set tweenName, playAutomatically, delay and time (Values["time"]). Written from the callers.
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public string tweenName = "";
    public bool playAutomatically;
    public float delay;
    public float time = 1f;

    Dictionary<string, object> values;
    bool playing;
    int playedFrame;

    /// <summary>The tween's arguments ("time", "oncomplete", "oncompletetarget", "oncompleteparams", ...).</summary>
    public Dictionary<string, object> Values
    {
        get
        {
            if (values == null) values = new Dictionary<string, object> { { "time", time } };
            return values;
        }
        set { values = value; }
    }

    /// <summary>The event named name on obj, null when there is none.</summary>
    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>()) if (e.tweenName == name) return e;
        return null;
    }

    /// <summary>The event named name on obj or any of its children.</summary>
    public static iTweenEvent GetEventInChildren(GameObject obj, string name)
    {
        foreach (iTweenEvent e in obj.GetComponentsInChildren<iTweenEvent>(true)) if (e.tweenName == name) return e;
        return null;
    }

    void Start() { if (playAutomatically) Play(); }

    public void Play()
    {
        playing = true;
        playedFrame = Time.frameCount;
    }

    public void Stop() { playing = false; }

    void Update()
    {
        if (!playing || Time.frameCount <= playedFrame) return;
        playing = false;
        object method, target, param;
        if (!Values.TryGetValue("oncomplete", out method) || !(method is string)) return;
        if (!Values.TryGetValue("oncompletetarget", out target) || !(target is GameObject)) target = gameObject;
        Values.TryGetValue("oncompleteparams", out param);
        ((GameObject)target).SendMessage((string)method, param);
    }
}
