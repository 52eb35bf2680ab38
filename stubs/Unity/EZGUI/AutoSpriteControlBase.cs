// Stand-in for the EZ GUI control base (AutoSpriteControlBase) with the project's own additions
// (public `data` field, SetSelsarenAudioDelegate, SetKomHelpDelegate, SetKomAudioDelegate).
// A tap on an enabled, shown, active control plays its sound delegates, runs its value-changed
// delegate, calls methodToInvoke on scriptWithMethodToInvoke by name, then the tutorial's help hook.
// Written from the callers, not from the library.
using UnityEngine;

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    public object data;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public SpriteText spriteText;
    public bool isEnabled = true;
    [SerializeField] string label = "";

    EZValueChangedDelegate changeDelegate, komHelpDelegate;
    SelsarenAudioDelegate audioDelegate, komAudioDelegate;

    public virtual object Data { get { return data; } set { data = value; } }
    public virtual bool controlIsEnabled { get { return isEnabled; } set { isEnabled = value; } }
    /// <summary>The label: the text of spriteText when there is one.</summary>
    public virtual string Text
    {
        get { return spriteText != null ? spriteText.Text : label; }
        set { if (spriteText != null) spriteText.Text = value; else label = value; }
    }

    /// <summary>Replaces the value-changed (click) handler.</summary>
    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
    public void SetSelsarenAudioDelegate(SelsarenAudioDelegate del) { audioDelegate = del; }
    public void SetKomAudioDelegate(SelsarenAudioDelegate del) { komAudioDelegate = del; }
    /// <summary>The tutorial's extra click hook, run after the control's own handlers; null clears it.</summary>
    public void SetKomHelpDelegate(EZValueChangedDelegate del) { komHelpDelegate = del; }

    /// <summary>True when a tap reaches the control: enabled, not hidden, active with its parents.</summary>
    protected bool Usable { get { return controlIsEnabled && !IsHidden() && gameObject.activeInHierarchy; } }

    /// <summary>A user's tap: the control's own change (OnTap), then its handlers. False when it cannot be tapped.</summary>
    public bool Tap()
    {
        if (!Usable)
        {
            return false;
        }
        OnTap();
        if (audioDelegate != null) audioDelegate(null);
        if (komAudioDelegate != null) komAudioDelegate(null);
        Raise();
        return true;
    }

    protected virtual void OnTap() { }

    /// <summary>Runs the value-changed delegate, methodToInvoke and the help hook.</summary>
    protected void Raise()
    {
        if (changeDelegate != null) changeDelegate(this);
        if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            if (!scriptWithMethodToInvoke.Call(methodToInvoke, this))
            {
                Debug.LogError(name + ": no method " + methodToInvoke + " on " + scriptWithMethodToInvoke.GetType().Name);
            }
        }
        if (komHelpDelegate != null) komHelpDelegate(this);
    }

    public override string Describe()
    {
        if (IsHidden()) return null;
        string t = Text;
        return GetType().Name + (controlIsEnabled ? " enabled" : " disabled") + (string.IsNullOrEmpty(t) || spriteText != null ? "" : " \"" + t + "\"");
    }

    public override bool Command(string verb, string arg) { return verb == "tap" && Tap(); }
}
