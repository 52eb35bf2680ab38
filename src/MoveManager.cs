/*
 * Keeps a stack of panels instantiated from prefabs under this object and slides this object in or
 * out with two iTween events whenever a panel is pushed or popped. Buttons are wired so that a
 * click opens a panel, toggles its own panel, or closes the top one. PushShowObj and PopShowObj
 * only start an animation and set switchState. OnPosition, the completion callback, finishes the
 * step: after a slide-out it destroys the top panel, and after either slide it fires a help step
 * and the pending one-shot delegate. While a slide is running, further pushes and pops return
 * without effect.
 */
using UnityEngine;
using System.Collections;

public delegate void MovePanelOpenDelegate();
public delegate void MovePanelCloseDelegate();
	
public class MoveManager : MonoBehaviour
{
    /// <summary>
    /// Push refuses only when Count &gt; 20, so the stack can reach 21 panels.
    /// </summary>
    private const int MAX_PANEL_COUNT = 20;
    /// <summary>
    /// With a value of 1, Utility.UnloadAndGC runs on every second time the stack becomes empty:
    /// closeTimes goes 0 to 1 on the first, then reaches 1 &gt;= 1 on the second and is reset.
    /// </summary>
    private const int GC_CLOSE_TIMES = 1;

    /// <summary>
    /// Only the first instance to wake stores itself here; later instances leave it unchanged.
    /// </summary>
    private static MoveManager instance;
    public string inMethod;
    public string outMethod;
    public float moveStep;
	
    private iTweenEvent outAction;
    private iTweenEvent inAction;
    private ArrayList showedObjs = new ArrayList();
    /// <summary>
    /// Maps each button to the panel it opened, so a switch button can tell whether its panel is on
    /// top.
    /// </summary>
    private Hashtable btnToGO = new Hashtable();
	
    private MovePanelOpenDelegate openDel;
    private MovePanelCloseDelegate	closeDel;
	
    /// <summary>
    /// Stays SwitchingOn or SwitchingOff from Play() until OnPosition sets it back to Stop.
    /// </summary>
    private SwitchState switchState;
	
    private enum SwitchState
    {
        Stop,
        SwitchingOff,
        SwitchingOn
    }

    private int closeTimes;
	
    public ArrayList ShowedObjs
    {
        get
        {
            return showedObjs;
        }
    }

    public GameObject NowPanel
    {
        get;
        set;
    }

    public static MoveManager Instance()
    {
        return instance;
    }
		
    void Awake()
    {
        if (instance == null)
            instance = this;
    }
	
    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(0, 0, 200);
        // Both events call OnPosition on this object when they finish, which is the only place
        // switchState returns to Stop.
        inAction = iTweenEvent.GetEvent(gameObject, inMethod);
        inAction.Values.Add("oncomplete", "OnPosition");
        inAction.Values.Add("oncompletetarget", gameObject);
        outAction = iTweenEvent.GetEvent(gameObject, outMethod);
        outAction.Values.Add("oncomplete", "OnPosition");
        outAction.Values.Add("oncompletetarget", gameObject);
    }
	
    public void AddOpenBtn(UIButton btn, GameObject prefab)
    {
        // Clears any call-by-name target so clicks go only through the delegate; the prefab rides
        // on the button's Data so one handler serves every button.
        btn.scriptWithMethodToInvoke = null;
        btn.methodToInvoke = string.Empty;
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOpen);
        btn.SetValueChangedDelegate(del);
        btn.Data = prefab;
    }
	
    public void AddSwitchBtn(UIButton btn, GameObject prefab)
    {
        btn.scriptWithMethodToInvoke = null;
        btn.methodToInvoke = string.Empty;
        EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickSwitch);
        btn.SetValueChangedDelegate(del);
        btn.Data = prefab;
    }
	
    public void AddCloseBtn(UIButton btn)
    {
        // Close buttons use the opposite wiring: OnClickClose is called by name and any delegate
        // is removed.
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnClickClose";
        btn.SetValueChangedDelegate(null);
    }
	
    void OnClickOpen(IUIObject sender)
    {
        GameObject prefab = (sender as IEZDragDrop).Data as GameObject;
        UIButton btnObj = sender as UIButton;
        Instance().PushShowObj(btnObj, prefab);
    }
	
    void OnClickSwitch(IUIObject sender)
    {
        GameObject prefab = (sender as IEZDragDrop).Data as GameObject;
        UIButton btnObj = sender as UIButton;
        // An unrecorded button opens a panel, and a button whose panel is on top pops it; a
        // recorded button whose panel is buried does nothing.
        if (!btnToGO.Contains(btnObj))
        {
            GameObject newObj = Instance().PushShowObj(btnObj, prefab);
            
            if (null == newObj)
                return;
        }
        else if (btnToGO[btnObj] == showedObjs[showedObjs.Count - 1])
        {
            Instance().PopShowObj();
        }
    }
	
    void OnClickClose()
    {
        Instance().PopShowObj();
    }
	
    // Show a object
    public GameObject PushShowObj(UIButton btn, GameObject prefab)
    {
        if (showedObjs.Count > MAX_PANEL_COUNT)
            return null;

        // z is reset before the busy check, so it changes even when the push is refused.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 200);
        if (switchState != SwitchState.Stop)
            return null;
        GameObject obj = Instantiate(prefab) as GameObject;
        showedObjs.Add(obj);
        btnToGO[btn] = obj;
        obj.transform.parent = gameObject.transform;
        // Each new panel sits one step further left; the third pushed panel lands at x = -3 *
        // moveStep.
        obj.transform.localPosition = new Vector3(-showedObjs.Count * moveStep, obj.transform.position.y, obj.transform.position.z);
        inAction.Play();
        switchState = SwitchState.SwitchingOn;
        NowPanel = obj;
        // Input stays blocked until OnPosition unblocks it after the slide-in.
        BlockManager.Instance().Block();
        return obj;
    }
	
    // Hide the top object
    public bool PopShowObj()
    {
        if (switchState != SwitchState.Stop)
            return false;
        if (showedObjs.Count == 0)
        {
            Debug.LogError("Nothing to be poped");
            return false;
        }
        // The panel stays in the stack until the slide-out completes and OnPosition removes it.
        outAction.Play();
        switchState = SwitchState.SwitchingOff;
        return true;
    }
	
    public void OnPosition()
    {
        if (switchState == SwitchState.SwitchingOff)
        {
            if (showedObjs.Count == 0)
            {
                Debug.LogError("Nothing to be poped");
                return;
            }
            GameObject obj = (showedObjs[showedObjs.Count - 1] as GameObject);
            showedObjs.RemoveAt(showedObjs.Count - 1);
            // Only the first entry pointing at the removed panel is dropped; the break also stops
            // the enumeration right after the table changes.
            foreach (DictionaryEntry pair in btnToGO)
            {
                if ((object)obj == pair.Value)
                {
                    btnToGO.Remove(pair.Key);
                    break;
                }
            }
            Destroy(obj);
            	
            if (showedObjs.Count > 0)
            {
                NowPanel = (showedObjs[showedObjs.Count - 1] as GameObject);
            }
            else
            {
                NowPanel = null;
                // With no panels left, this object returns to its resting position.
                transform.localPosition = new Vector3(0, 0, 200);
                if (closeTimes >= GC_CLOSE_TIMES)
                {
                    Utility.UnloadAndGC();
                    closeTimes = 0;
                }
                else
                {
                    ++ closeTimes;
                }
            }

			// trigger help step.
			HelpStepTriggerCondition triggerCondition = new HelpStepTriggerCondition();
			triggerCondition.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
			HelpManager.Instance().OnStepTrigger(triggerCondition);

            // The delegate is cleared after its call, so it fires once; set it before starting the
            // pop.
            if (closeDel != null)
            {
                closeDel();
                closeDel = null;
            }
        }
        else
        {
            // Pairs with the Block() call made in PushShowObj.
            BlockManager.Instance().Unblock();
            
            // trigger help step.
			HelpStepTriggerCondition triggerCondition = new HelpStepTriggerCondition();
			triggerCondition.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
			HelpManager.Instance().OnStepTrigger(triggerCondition);

            if (openDel != null)
            {
                openDel();
                openDel = null;
            }
        }
        switchState = SwitchState.Stop;
    }

    public void SetOpenDel(MovePanelOpenDelegate del)
    {
        openDel = del;
    }

    public void SetCloseDel(MovePanelCloseDelegate del)
    {
        closeDel = del;
    }

    /// <summary>
    /// Destroys every panel at once without animation and resets switchState even mid-slide. It
    /// moves this object to the world origin, not the local (0, 0, 200) used elsewhere. It leaves
    /// closeTimes and both delegates unchanged.
    /// </summary>
    public void CloseAll()
    {
        for (int i = 0; i < showedObjs.Count; ++ i)
        {
            GameObject.Destroy(showedObjs[i] as GameObject);
        }
        NowPanel = null;
        showedObjs.Clear();
        btnToGO.Clear();
        transform.position = Vector3.zero;
        switchState = SwitchState.Stop;
        Utility.UnloadAndGC();
    }
}
