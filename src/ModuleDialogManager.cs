/*
 * Runs one modal dialog at a time on an object that survives scene loads, animating it in and out
 * with two iTween events found on the animGO child. State goes from Off to SwitchingOn when a
 * dialog is shown, and to On when the in-tween's oncomplete calls OnPosition. CloseDialog moves it
 * to SwitchingOff, and it returns to Off when the out-tween's OnPosition destroys the dialog.
 * While a dialog is up, this object's collider and the grayBG backdrop are enabled. Buttons reach
 * OnOK and OnCancel by method name, so those names must stay as they are.
 */
using UnityEngine;

public class ModuleDialogManager : MonoBehaviour {
    public enum ENDialogState {
        DlgState_On,
        DlgState_Off,
        DlgState_SwitchingOn,
        DlgState_SwitchingOff,
    }
    
	/// <summary>
	/// Set in Awake; Instance() returns null until then, and a later Awake on another copy replaces
	/// it.
	/// </summary>
	private static ModuleDialogManager instance = null;
	
	private GameObject nowDialog = null;
    private ENDialogState nowState;
    public  string inMethod;
    public  string outMethod;

    /// <summary>
    /// Built in Start from the events named by inMethod and outMethod, and both report completion
    /// to OnPosition here. ShowDialog plays them, so Start must have run before any dialog is
    /// shown.
    /// </summary>
    private iTweenEvent inAction;
    private iTweenEvent outAction;
    public delegate void OnClickOKDelegate();
    public delegate void OnClickCancelDelegate();
    public delegate void OnDialogCloseDelegate();
    public delegate void OnPositionDelegate();

    public GameObject NowDialog
    {
        get{ return nowDialog; }
    }
    /// <summary>
    /// Run by OnPosition after the out-tween ends and the dialog object has been destroyed, with
    /// the state already Off.
    /// </summary>
    private OnDialogCloseDelegate closeDialogDel;   
    private OnClickOKDelegate okDel;
    private OnClickCancelDelegate cancelDel;
    /// <summary>
    /// Run once the in-tween finishes; cleared when a dialog finishes closing, so it must be set
    /// again for each dialog.
    /// </summary>
    private OnPositionDelegate positionDel;

    private SpriteLink spriteLink;
    private PackedSprite grayBG;
    private Transform animGOTransform;

    /// <summary>
    /// Holds the last standard dialog instance. After OnPosition destroys it, Unity's bool
    /// conversion treats it as false, letting ShowModuleDialog build a new one.
    /// </summary>
    private GameObject showDialogObj;

    public void SetCloseDialogDelegate(OnDialogCloseDelegate del)
    {
        closeDialogDel = del;
    }

	void Awake () {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
	}

    public void SetOnPositionDelegate(OnPositionDelegate del)
    {
        positionDel = del;
    }
    
    public static ModuleDialogManager Instance()
    {
        return instance;
    }
    void Start()
    {
        spriteLink = (SpriteLink)gameObject.GetComponent<SpriteLink>();

        transform.localPosition = new Vector3(0, 0, -800);

        animGOTransform = spriteLink.GetTransform("animGO");
        inAction = iTweenEvent.GetEvent(animGOTransform.gameObject, inMethod);
        inAction.Values.Add("oncomplete",  "OnPosition");
        inAction.Values.Add("oncompletetarget",  gameObject);

        outAction = iTweenEvent.GetEvent(animGOTransform.gameObject, outMethod);
        outAction.Values.Add("oncomplete", "OnPosition");
        outAction.Values.Add("oncompletetarget", gameObject);
        
        nowState = ENDialogState.DlgState_Off;
        // Starts Off with input blocking disabled; EnableCollider turns it on only while a dialog
        // is showing.
        collider.enabled = false;

        grayBG = spriteLink.GetPackedSprite("grayBG");
        grayBG.transform.localPosition = new Vector3(0, 0, 20);
    }
    
    private void EnableCollider(bool enable)
    {
        if (enable)
        {
            collider.enabled = true;
            if(grayBG)
            {
                // Scale one shows the gray backdrop and scale zero hides it, without deactivating
                // the object.
                grayBG.transform.localScale = Vector3.one;
            }
        }
        else
        {
            collider.enabled = false;
            if(grayBG)
            {
                grayBG.transform.localScale = Vector3.zero;
            }
        }
    }
    private void ShowDialog(GameObject go)
    {
        // Second guard behind the callers' state check; keeps a dialog that is still held from
        // being replaced.
        if (nowDialog != null)
        {
            Debug.LogError("There is a dialog existing.");
            return;
        }

        nowDialog = go;
        // Parenting under animGO lets the in and out tweens move the dialog with it; the scale is
        // reset to one after reparenting.
        nowDialog.transform.parent = animGOTransform;
        nowDialog.transform.localScale = Vector3.one;

        nowState = ENDialogState.DlgState_SwitchingOn;
        inAction.Play();
        EnableCollider(true);

    }
    public GameObject ShowCustomModuleDialog(GameObject go, UIButton closeBtn, OnClickCancelDelegate cancelDelegate = null)
    {
        // Refused with null unless the previous dialog has fully closed; while either tween is
        // still running, the state is not Off.
        if (nowState != ENDialogState.DlgState_Off) return null;

        if (null != nowDialog)
        {
            Debug.LogError("There's a dialog exists.");
            return null;
        }
        
        cancelDel = cancelDelegate;
        // The caller's close button is routed to OnCancel, so cancelDelegate runs and the dialog
        // closes through the same path as a standard dialog.
        closeBtn.scriptWithMethodToInvoke = this;
        closeBtn.methodToInvoke = "OnCancel";

        ShowDialog(go);

        return nowDialog;
    }
    public void ShowModuleDialog(string title, string content, ENModuleDialogType type, OnClickOKDelegate okDelegate = null, OnClickCancelDelegate cancelDelegate = null,
                params object[] args)
    {
        if (nowState != ENDialogState.DlgState_Off) return;

        okDel = okDelegate;
        cancelDel = cancelDelegate;

        if (showDialogObj) return;

        // Loads the shared standard dialog prefab and fills title and info through
        // LanguageManager. Title and content are passed as string ids, and args only fill the
        // content.
        showDialogObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_00ModuleDialog)) as GameObject;
        SpriteLink contentLink = showDialogObj.GetComponent<SpriteLink>();

        SpriteText titleSpriteText = (SpriteText)contentLink.GetSpriteText("title");
        LanguageManager.Instance().SetSpriteTextWithStringId(titleSpriteText, title);

        SpriteText infoText = (SpriteText)contentLink.GetSpriteText("info");
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, content, args);

        UIButton okBtn = (UIButton)contentLink.GetButton("okBtn");
        UIButton cancelBtn = (UIButton)contentLink.GetButton("cancelBtn");

        // ModuleDlg_OK shows only OK, ModuleDlg_Cancel shows only cancel, and every other type
        // shows both, each wired by name to OnOK or OnCancel.
        if (type == ENModuleDialogType.ModuleDlg_OK)
        {
            okBtn.Hide(false);
            cancelBtn.Hide(true);
            
            okBtn.scriptWithMethodToInvoke = this;
            okBtn.methodToInvoke = "OnOK";
        }
        else if (type == ENModuleDialogType.ModuleDlg_Cancel)
        {
            okBtn.Hide(true);
            cancelBtn.Hide(false);

            cancelBtn.scriptWithMethodToInvoke = this;
            cancelBtn.methodToInvoke = "OnCancel";
        }
        else
        {
            okBtn.Hide(false);
            cancelBtn.Hide(false);

            okBtn.scriptWithMethodToInvoke = this;
            okBtn.methodToInvoke = "OnOK";

            cancelBtn.scriptWithMethodToInvoke = this;
            cancelBtn.methodToInvoke = "OnCancel";
        }
        
        ShowDialog(showDialogObj);
    }
    public void CloseDialog()
    {
        if (nowState != ENDialogState.DlgState_On) return;

        nowState = ENDialogState.DlgState_SwitchingOff;
        outAction.Play();
    }
    void OnOK()
    {
        // Clicks during either tween are ignored, so a double click runs the callback once. The OK
        // callback runs before closing starts, while the state is still On.
        if (nowDialog != null && nowState == ENDialogState.DlgState_On)
        {
            if (okDel != null)
            {
                okDel();
            }
            CloseDialog();
        }
    }
    void OnCancel()
    {
        if (nowDialog != null && nowState == ENDialogState.DlgState_On)
        {
            if (cancelDel != null)
            {
                cancelDel();
            }
            CloseDialog();
        }
    }
    /// <summary>
    /// Reached only through the tweens' oncomplete; the current state tells which tween has
    /// finished.
    /// </summary>
    void OnPosition()
    {
        if (nowState == ENDialogState.DlgState_SwitchingOn)
        {
            nowState = ENDialogState.DlgState_On;

            if (HelpManager.Instance() != null)
            {
                HelpStepTriggerCondition condition = new HelpStepTriggerCondition();
                condition.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
                HelpManager.Instance().OnStepTrigger(condition);
            }
            if (positionDel != null)
            {
                positionDel();                
            }
        }
        else if (nowState == ENDialogState.DlgState_SwitchingOff)
        {
            Destroy(nowDialog);
            nowDialog = null;
            nowState = ENDialogState.DlgState_Off;

            EnableCollider(false);

            // The position callback is dropped and the state is already Off before the close
            // callback runs. A close callback can therefore open the next dialog and set new
            // callbacks without them being wiped.
            positionDel = null;

            OnDialogCloseDelegate closeDel = closeDialogDel;
            // Cleared before the call, so a close delegate applies to a single dialog.
            closeDialogDel = null;
            if (closeDel != null)
            {
                closeDel();
            }

            if (HelpManager.Instance() != null)
            {
                HelpStepTriggerCondition condition = new HelpStepTriggerCondition();
                condition.condType = HelpStepTriggerConditionType.Cond_ModuleDialogClosed;
                HelpManager.Instance().OnStepTrigger(condition);
            }
        }
    }

}
