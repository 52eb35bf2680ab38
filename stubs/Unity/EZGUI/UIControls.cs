// Stand-in for the EZ GUI controls the game uses: UIButton (+CONTROL_STATE), UIListItem, UIRadioBtn,
// UIStateToggleBtn, UITextField, UISlider and the UIManager singleton. Console verbs: tap (buttons),
// type (text fields), slide (sliders). Written from the callers, not from the library.
using System;
using System.Globalization;
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public CONTROL_STATE controlState;

    /// <summary>Sets the look; DISABLED also stops taps, any other state allows them.</summary>
    public void SetControlState(CONTROL_STATE s)
    {
        controlState = s;
        controlIsEnabled = s != CONTROL_STATE.DISABLED;
    }
}

/// <summary>A list row that is itself a button.</summary>
public class UIListItem : UIButton, IUIListObject
{
    public int Index { get; set; }
}

/// <summary>
/// A radio button: tapping checks it; checking one clears the others with the same radioGroup
/// under the same parent. Setting Value runs no handler.
/// </summary>
public class UIRadioBtn : AutoSpriteControlBase
{
    public bool defaultValue;
    public int radioGroup;
    [SerializeField] bool value;

    public bool Value
    {
        get { return value; }
        set
        {
            this.value = value;
            if (!value || transform.parent == null) return;
            foreach (UIRadioBtn other in transform.parent.GetComponentsInChildren<UIRadioBtn>(true))
            {
                if (other != this && other.radioGroup == radioGroup) other.value = false;
            }
        }
    }

    void Start() { if (defaultValue) Value = true; }

    /// <summary>State 0 shows it checked, 1 unchecked.</summary>
    public void SetState(int s) { Value = s == 0; }

    protected override void OnTap() { Value = true; }

    public override string Describe()
    {
        string d = base.Describe();
        return d == null ? null : d + (value ? " on" : " off");
    }
}

/// <summary>A button with several states that a tap steps through (0, 1, ..., stateCount-1, 0).</summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
    public int stateCount = 2;
    [SerializeField] int state;

    public void SetToggleState(int s) { state = s; }
    public void SetState(int s) { state = s; }

    protected override void OnTap() { state = (state + 1) % Math.Max(1, stateCount); }

    public override string Describe()
    {
        string d = base.Describe();
        return d == null ? null : d + " state " + state;
    }
}

/// <summary>A text input; its text lives in spriteText (made when the view gives none).</summary>
public class UITextField : AutoSpriteControlBase
{
    void Awake() { Label(); }

    SpriteText Label()
    {
        if (spriteText == null) spriteText = gameObject.AddComponent<SpriteText>();
        return spriteText;
    }

    public override string Text { get { return Label().Text; } set { Label().Text = value; } }
    public string text { get { return Text; } set { Text = value; } }

    public override string Describe()
    {
        if (IsHidden()) return null;
        return "UITextField" + (controlIsEnabled ? " enabled" : " disabled") + " \"" + Text + "\"";
    }

    /// <summary>`type NAME TEXT`: sets the text and raises the change delegate.</summary>
    public override bool Command(string verb, string arg)
    {
        if (verb != "type" || !Usable) return false;
        Text = arg ?? "";
        Raise();
        return true;
    }
}

/// <summary>A slider holding a value 0..1; `slide NAME VALUE` moves it and reports the change.</summary>
public class UISlider : AutoSpriteControlBase
{
    [SerializeField] float value;

    public float Value { get { return value; } set { this.value = Math.Max(0f, Math.Min(1f, value)); } }

    public override string Describe()
    {
        string d = base.Describe();
        return d == null ? null : d + " " + Value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public override bool Command(string verb, string arg)
    {
        float v;
        if (verb != "slide" || !Usable || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return false;
        Value = v;
        Raise();
        return true;
    }
}

/// <summary>EZ GUI's input manager: only the keyboard focus is used.</summary>
public class UIManager : MonoBehaviour
{
    static UIManager theInstance;

    public object FocusObject { get; set; }

    public static UIManager instance
    {
        get
        {
            if (theInstance == null)
            {
                theInstance = new GameObject("UIManager").AddComponent<UIManager>();
                DontDestroyOnLoad(theInstance.gameObject);
            }
            return theInstance;
        }
    }
}
