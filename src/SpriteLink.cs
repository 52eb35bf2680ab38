/*
 * Gives UI code named access to widgets wired up in the Unity inspector. Init runs once, from
 * Start or from the first getter call. It writes localized text into the static labels, copies
 * each name-to-widget array into a hashtable keyed by the trimmed name, and attaches the button
 * sound to buttons, radio buttons and state toggle buttons. Each getter runs Init, then looks the
 * name up in its table; a miss logs an error and returns null. Because the getters run Init
 * themselves, other components can call them from their own Start before this component's Start
 * has run.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable so arrays of these pairs can be edited in the Unity inspector. Each pairs a widget
/// with a lookup name, or, for StaticText, a label with a string id.
/// </summary>
[Serializable]
public struct StaticText
{
    public SpriteText text;
    public string stringId;
};

[Serializable]
public struct NameToSpriteText
{
    public SpriteText	text;
    public string		name;
};

[Serializable]
public struct NameToButton{
    public UIButton btn;
    public string name;
}
[Serializable]
public struct NameToScrollList{
    public UIScrollList scroll;
    public string name;
}
[Serializable]
public struct NameToPackedSprite{
    public PackedSprite sprite;
    public string name;
}
[Serializable]
public struct NameToSlider{
    public UISlider slider;
    public string name;
}
[Serializable]
public struct NameToTransform{
    public Transform trans;
    public string name;
}
[Serializable]
public struct NameToRadioButton{
    public UIRadioBtn radioBtn;
    public string name;
}
[Serializable]
public struct NameToTextField{
    public UITextField textField;
    public string name;
}
[Serializable]
public struct NameToStateToggleButton{
    public UIStateToggleBtn stateToggleBtn;
    public string name;
}

public class SpriteLink : MonoBehaviour
{
    /// <summary>
    /// Filled in the inspector; Init copies them into the tables below, which the getters read.
    /// </summary>
    public	StaticText[]		staticTexts;
    public 	NameToSpriteText[]	dynamicTexts;
    public	NameToButton[]		buttons;
    public	NameToScrollList[]	scrollLists;
    public	NameToPackedSprite[]    packedSprites;
    public	NameToSlider[]		sliders;
    public	NameToTransform[]	transforms;
    public	NameToRadioButton[]	radioBtns;
    public	NameToTextField[]	textFields;
    public	NameToStateToggleButton[] stateToggleBtns;
    
    /// <summary>
    /// Set only after every table is built, so later Init calls return at once.
    /// </summary>
    private bool bInited=false;
    
    
    private Hashtable	dynamicTextTable		= new Hashtable();
    private Hashtable	buttonTable				= new Hashtable();
    private Hashtable	scrollListTable			= new Hashtable();
    private Hashtable	packedSpriteTable		= new Hashtable();
    private Hashtable	sliderTable				= new Hashtable();
    private Hashtable	transformTable			= new Hashtable();
    private Hashtable	radioBtnTable			= new Hashtable();
    private Hashtable	textFieldTable			= new Hashtable();
    private Hashtable   stateToggleBtnTable     = new Hashtable();
    
    void Start()
    {
        Init();
    }
    
    private void Init()
    {
        if(bInited)
        {
            return;
        }

        // Static labels get their localized text once and are not stored in any table; entries
        // without a label are skipped.
        foreach (StaticText st in staticTexts)
        {
            if (st.text == null)
            {
                continue;
            }
            LanguageManager.Instance().SetSpriteTextWithStringId(st.text,st.stringId.Trim());
        }

        foreach (NameToSpriteText st in dynamicTexts) 
        {
            // Entries missing a name or a widget are skipped. Keys are trimmed, and Hashtable.Add
            // throws if a name is used twice within the same array.
            if (st.name == string.Empty || st.text == null) 
            {
                continue;
            }
            dynamicTextTable.Add(st.name.Trim(), st.text);
        }
        
        // One delegate plays the button sound for all buttons, radio buttons and state toggle
        // buttons; other widget kinds get no sound.
        SelsarenAudioDelegate btnSoundDelegate = new SelsarenAudioDelegate(SoundManager.Instance().PlayButtonSound);
        foreach (NameToButton st in buttons) 
        {
            if (st.name == string.Empty || st.btn == null) 
            {
                continue;
            }
            buttonTable.Add(st.name.Trim(), st.btn);
            st.btn.SetSelsarenAudioDelegate(btnSoundDelegate);
        }
        
        foreach (NameToScrollList st in scrollLists) 
        {
            if (st.name == string.Empty || st.scroll == null) 
            {
                continue;
            }
            scrollListTable.Add(st.name.Trim(), st.scroll);
        }
        
        foreach (NameToPackedSprite st in packedSprites) 
        {
            if (st.name == string.Empty || st.sprite == null) 
            {
                continue;
            }
            packedSpriteTable.Add(st.name.Trim(), st.sprite);
        }
        
        foreach (NameToSlider st in sliders) 
        {
            if (st.name == string.Empty || st.slider == null) 
            {
                continue;
            }
            sliderTable.Add(st.name.Trim(), st.slider);
        }
        
        foreach (NameToTransform st in transforms) 
        {
            if (st.name == string.Empty || st.trans == null) 
            {
                continue;
            }
            transformTable.Add(st.name.Trim(), st.trans);
        }
        
        foreach (NameToRadioButton st in radioBtns) 
        {
            if (st.name == string.Empty || st.radioBtn == null) 
            {
                continue;
            }
            radioBtnTable.Add(st.name.Trim(), st.radioBtn);
            st.radioBtn.SetSelsarenAudioDelegate(btnSoundDelegate);
        }
        
        foreach (NameToTextField st in textFields) 
        {
            if (st.name == string.Empty || st.textField == null) 
            {
                continue;
            }
            textFieldTable.Add(st.name.Trim(), st.textField);
        }
        
        foreach (NameToStateToggleButton st in stateToggleBtns) 
        {
            if (st.name == string.Empty || st.stateToggleBtn == null) 
            {
                continue;
            }
            stateToggleBtnTable.Add(st.name.Trim(), st.stateToggleBtn);
            st.stateToggleBtn.SetSelsarenAudioDelegate(btnSoundDelegate);
        }
        
        bInited = true;
    }
    
    public SpriteText GetSpriteText(string name)
    {
        Init();
        // The lookup uses the name as given, so it must equal a trimmed key. A miss logs an error
        // and returns null, and a caller that uses the result directly then fails.
        if (!dynamicTextTable.Contains(name))
        {
            Debug.LogError ("SpriteText not found: " + name);
            return null;
        }
        
        return dynamicTextTable[name] as SpriteText;
    }
    
    public UIButton GetButton(string name)
    {
        Init();
        if (!buttonTable.Contains(name))
        {
            Debug.LogError ("Button not found: " + name);
            return null;
        }
        
        return buttonTable[name] as UIButton;
    }
    
    /// <summary>
    /// Returns the base list type; callers that cast it, for example to UIScrollList2D, get null if
    /// it is not one.
    /// </summary>
    public UIScrollList GetScroll(string name)
    {
        Init();
        if (!scrollListTable.Contains(name))
        {
            Debug.LogError ("Scroll not found: " + name);
            return null;
        }
        
        return scrollListTable[name] as UIScrollList;
    }
    
    public PackedSprite GetPackedSprite(string name)
    {
        Init();
        if (!packedSpriteTable.Contains(name))
        {
            Debug.LogError ("PackedSprite not found: " + name);
            return null;
        }
        
        return packedSpriteTable[name] as PackedSprite;
    }
    
    public UISlider GetSlider(string name)
    {
        Init();
        if (!sliderTable.Contains(name))
        {
            Debug.LogError ("Slider not found: " + name);
            return null;
        }
        
        return sliderTable[name] as UISlider;
    }
    
    public Transform GetTransform(string name)
    {
        Init();
        if (!transformTable.Contains(name))
        {
            Debug.LogError ("Transform not found: " + name);
            return null;
        }
        
        return transformTable[name] as Transform;
    }
    
    public UIRadioBtn GetRadioBtn(string name)
    {
        Init();
        if (!radioBtnTable.Contains(name))
        {
            Debug.LogError ("RadioButton not found: " + name);
            return null;
        }
        
        return radioBtnTable[name] as UIRadioBtn;
    }
    
    public UITextField GetTextField(string name)
    {
        Init();
        if (!textFieldTable.Contains(name))
        {
            Debug.LogError ("TextField not found: " + name);
            return null;
        }
        
        return textFieldTable[name] as UITextField;
    }
    
    public UIStateToggleBtn GetStateToggleBtn(string name)
    {
        Init();
        if (!stateToggleBtnTable.Contains(name))
        {
            Debug.LogError ("StateToggleButton not found: " + name);
            return null;
        }
        
        return stateToggleBtnTable[name] as UIStateToggleBtn;
    }
}
