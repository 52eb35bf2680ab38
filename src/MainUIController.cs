/*
 * Toggles a group of hot-key buttons in and out with iTween animations driven by one toggle
 * button. Start hooks every button's hide and show events to call OnPosition on completion;
 * OnHotKeyTap plays the events and enters a switching state; OnPosition counts completions and
 * settles to On or Off once every button has reported. Refresh disables the toggle while
 * switching, so taps can't start a second transition.
 */
using UnityEngine;


public class MainUIController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one Instance returns.
    /// </summary>
    private static MainUIController instance;
    public GameObject switchButton;
    public GameObject[] controlledBtns;
    public string hideMethod = string.Empty;
    public string showMethod = string.Empty;

    public enum SwitchState
    {
        On = 0,
        SwitchingOff,
        SwitchingOn,
        Off
    }

    private UIStateToggleBtn toggleBtn;
    /// <summary>
    /// Starts Off, so Start sets the toggle to state 1.
    /// </summary>
    private SwitchState HotKeyState = SwitchState.Off;
    private int nowCount;

    private void Awake()
    {
        instance = this;
    }
	public static MainUIController Instance()
    {
		return instance;
	}
    // Use this for initialization
    public void Start()
    {
        toggleBtn = switchButton.GetComponent<UIStateToggleBtn>();
        toggleBtn.scriptWithMethodToInvoke = this;
        toggleBtn.methodToInvoke = "OnHotKeyTap";

        iTweenEvent event1;
        foreach (GameObject ob in controlledBtns)
        {
            // Every controlled button needs events named hideMethod and showMethod; Start adds the
            // completion callback entries to each of them.
            event1 = iTweenEvent.GetEvent(ob, hideMethod);
            event1.Values.Add("oncomplete", "OnPosition");
            //the gameObject is attached to this script not the actionGO
            event1.Values.Add("oncompletetarget", this.gameObject);
            event1 = iTweenEvent.GetEvent(ob, showMethod);
            event1.Values.Add("oncomplete", "OnPosition");
            //the gameObject is attached to this script not the actionGO
            event1.Values.Add("oncompletetarget", this.gameObject);
        }
        if (HotKeyState == SwitchState.On)
        {
            toggleBtn.SetToggleState(0);
        }
        else if (HotKeyState == SwitchState.Off)
        {
            toggleBtn.SetToggleState(1);
        }
    }


    public void OnHotKeyTap()
    {
        
        iTweenEvent event1;
        // A tap in either switching state plays nothing; only Refresh runs.
        if (HotKeyState == SwitchState.On)
        {
            foreach (GameObject ob in controlledBtns)
            {
                event1 = iTweenEvent.GetEvent(ob, hideMethod);
                event1.Play();
            }
            HotKeyState = SwitchState.SwitchingOff;
            nowCount = 0;
        }
        else if (HotKeyState == SwitchState.Off)
        {
            foreach (GameObject ob in controlledBtns)
            {
                event1 = iTweenEvent.GetEvent(ob, showMethod);
                event1.Play();
            }
            HotKeyState = SwitchState.SwitchingOn;
            nowCount = 0;
        }
        Refresh();
    }

    
    /// <summary>
    /// Handles the widgets showed or hided.
    /// Will be driven from the itween event
    /// </summary>
    public void OnPosition()
    {
        
        if (HotKeyState == SwitchState.SwitchingOff)
        {
            nowCount++;
            // Completions are counted across all buttons; with three controlled buttons, the third
            // OnPosition call finishes the switch.
            if (nowCount >= controlledBtns.Length)
            {
                HotKeyState = SwitchState.Off;
            }
        }
        else if (HotKeyState == SwitchState.SwitchingOn)
        {
            nowCount++;
            if (nowCount >= controlledBtns.Length)
            {
                HotKeyState = SwitchState.On;
            }
        }
        Refresh();
    }

    /// <summary>
    /// Sets the toggle's visual state to match before starting the show animation, since
    /// OnHotKeyTap doesn't change it.
    /// </summary>
    public void ShowHotKeys()
    {
        if (HotKeyState == SwitchState.Off)
        {
            toggleBtn.SetToggleState(0);
            OnHotKeyTap();
        }
    }
    private void HideHotKeys()
    {
        if (HotKeyState == SwitchState.On)
        {
            toggleBtn.SetToggleState(1);
            OnHotKeyTap();
        }
    }

    public void Refresh()
    {
        if (HotKeyState == SwitchState.SwitchingOff || HotKeyState == SwitchState.SwitchingOn)
        {
            toggleBtn.controlIsEnabled = false;
        }
        else
        {
            toggleBtn.controlIsEnabled = true;
            // Reassigns the handler whenever control is re-enabled, matching what Start set.
            toggleBtn.scriptWithMethodToInvoke = this;
            toggleBtn.methodToInvoke = "OnHotKeyTap";
        }
    }
}
