/*
 * Runs a second, separate modal dialog slot with the same Off, SwitchingOn, On, SwitchingOff cycle
 * as ModuleDialogManager. The cycle is driven by iTween events on its animGO child, whose
 * completion calls OnPosition. It sits at local z -850 instead of -800, and its object is not kept
 * across scene loads. Unlike the first manager it has no close callback, and it notifies
 * HelpManager on every open and close.
 */
using UnityEngine;

public class SecondModuleDialogManager : MonoBehaviour
{
    public enum ENDialogState
    {
        DlgState_On,
        DlgState_Off,
        DlgState_SwitchingOn,
        DlgState_SwitchingOff,
    }

    /// <summary>
    /// Assigned in Awake; Instance() returns null before that.
    /// </summary>
    private static SecondModuleDialogManager instance = null;

    private GameObject nowDialog = null;
    private ENDialogState nowState;
    public string inMethod;
    public string outMethod;

    /// <summary>
    /// Set up in Start from the events named by inMethod and outMethod, both calling back
    /// OnPosition here, so dialogs can only be shown once Start has run.
    /// </summary>
    private iTweenEvent inAction;
    private iTweenEvent outAction;
    public delegate void OnClickOKDelegate();
    public delegate void OnClickCancelDelegate();
    public delegate void OnPositionDelegate();

    public GameObject NowDialog
    {
        get { return nowDialog; }
    }
    private OnClickOKDelegate okDel;
    private OnClickCancelDelegate cancelDel;
    /// <summary>
    /// Called once the in-tween finishes; dropped when a dialog finishes closing.
    /// </summary>
    private OnPositionDelegate positionDel;

    private SpriteLink spriteLink;
    private PackedSprite grayBG;
    private Transform animGOTransform;

    /// <summary>
    /// Last standard dialog built. Once it is destroyed on close, Unity's bool conversion is false,
    /// so ShowModuleDialog may build another.
    /// </summary>
    private GameObject showDialogObj;

    void Awake()
    {
        instance = this;
    }

    public void SetOnPositionDelegate(OnPositionDelegate del)
    {
        positionDel = del;
    }

    public static SecondModuleDialogManager Instance()
    {
        return instance;
    }
    void Start()
    {
        spriteLink = (SpriteLink)gameObject.GetComponent<SpriteLink>();

        transform.localPosition = new Vector3(0, 0, -850);

        animGOTransform = spriteLink.GetTransform("animGO");
        inAction = iTweenEvent.GetEvent(animGOTransform.gameObject, inMethod);
        inAction.Values.Add("oncomplete", "OnPosition");
        inAction.Values.Add("oncompletetarget", gameObject);

        outAction = iTweenEvent.GetEvent(animGOTransform.gameObject, outMethod);
        outAction.Values.Add("oncomplete", "OnPosition");
        outAction.Values.Add("oncompletetarget", gameObject);

        nowState = ENDialogState.DlgState_Off;
        // The collider and gray backdrop stay off until a dialog is shown.
        collider.enabled = false;

        grayBG = spriteLink.GetPackedSprite("grayBG");
        grayBG.transform.localPosition = new Vector3(0, 0, 20);
    }

    /// <summary>
    /// Turns the input-blocking collider on or off and shows or hides grayBG by scaling it to one
    /// or zero.
    /// </summary>
    private void EnableCollider(bool enable)
    {
        if (enable)
        {
            collider.enabled = true;
            if (grayBG)
            {
                grayBG.transform.localScale = Vector3.one;
            }
        }
        else
        {
            collider.enabled = false;
            if (grayBG)
            {
                grayBG.transform.localScale = Vector3.zero;
            }
        }
    }
    private void ShowDialog(GameObject go)
    {
        if (nowDialog != null)
        {
            Debug.LogError("There is a dialog existing.");
            return;
        }

        nowDialog = go;
        // Reparenting under animGO is what lets the tweens carry the dialog in and out.
        nowDialog.transform.parent = animGOTransform;
        nowDialog.transform.localScale = Vector3.one;

        nowState = ENDialogState.DlgState_SwitchingOn;
        inAction.Play();
        EnableCollider(true);

    }
    public GameObject ShowCustomModuleDialog(GameObject go, UIButton closeBtn, OnClickCancelDelegate cancelDelegate = null)
    {
        // Returns null unless the state is Off and no dialog is held.
        if (nowState != ENDialogState.DlgState_Off) return null;

        if (null != nowDialog)
        {
            Debug.LogError("There's a dialog exists.");
            return null;
        }

        cancelDel = cancelDelegate;
        // The close button calls OnCancel by name, so cancelling a custom dialog runs
        // cancelDelegate and then closes it.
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

        // Builds the standard dialog from the shared prefab. Title and content are string ids
        // resolved by LanguageManager, and args only fill the content.
        showDialogObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_00ModuleDialog)) as GameObject;
        SpriteLink contentLink = showDialogObj.GetComponent<SpriteLink>();

        SpriteText titleSpriteText = (SpriteText)contentLink.GetSpriteText("title");
        LanguageManager.Instance().SetSpriteTextWithStringId(titleSpriteText, title);

        SpriteText infoText = (SpriteText)contentLink.GetSpriteText("info");
        LanguageManager.Instance().SetSpriteTextWithStringId(infoText, content, args);

        UIButton okBtn = (UIButton)contentLink.GetButton("okBtn");
        UIButton cancelBtn = (UIButton)contentLink.GetButton("cancelBtn");

        // The type picks the buttons: ModuleDlg_OK shows OK only, ModuleDlg_Cancel shows cancel
        // only, and any other type shows both.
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
        // Only a fully shown dialog can start closing; calls during either tween are ignored.
        if (nowState != ENDialogState.DlgState_On) return;

        nowState = ENDialogState.DlgState_SwitchingOff;
        outAction.Play();
    }
    void OnOK()
    {
        // Clicks during tweens are ignored. The OK callback runs while the state is still On, so
        // opening another dialog from inside it is refused.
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
    void OnPosition()
    {
        // Which tween ended is read from the state: SwitchingOn becomes On, and SwitchingOff
        // destroys the dialog and becomes Off.
        if (nowState == ENDialogState.DlgState_SwitchingOn)
        {
            nowState = ENDialogState.DlgState_On;

            HelpStepTriggerCondition condition =  new HelpStepTriggerCondition();
            condition.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
            HelpManager.Instance().OnStepTrigger(condition);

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

            // The collider and backdrop go off only after the out-tween has finished, so input
            // stays blocked during the closing animation.
            EnableCollider(false);

            HelpStepTriggerCondition condition = new HelpStepTriggerCondition();
            condition.condType = HelpStepTriggerConditionType.Cond_ModuleDialogClosed;
            HelpManager.Instance().OnStepTrigger(condition);

            positionDel = null;
        }
    }
}
