/*
 * Fills a scroll list with one row per configured activity template when the component starts.
 * Each row is a fresh prefab instance whose texts, icon and join button are set through its
 * SpriteLink. The join button appears when the hero's level and guild membership meet the
 * template's needs, and it carries the template as its data. A click stores the template's dwParam
 * in Param and pushes the dialog prefab named by the template through MoveManager. Row objects and
 * templates are kept by activity id, so OnChangeBtnState can later re-enable a row's button.
 */
using UnityEngine;
using System.Collections;

public class ActivitiesContainer : IContainer
{
    /// <summary>
    /// Set by Awake to the instance that woke last; Instance() returns it.
    /// </summary>
    private static IContainer instance;
    
    private SpriteLink spriteLink;
    private UIScrollList scrollList;
    /// <summary>
    /// Both tables are keyed by activity id: activityHastable holds the template and actObjs holds
    /// the row GameObject, so OnChangeBtnState can find a row and bind its button again.
    /// </summary>
    private Hashtable activityHastable = new Hashtable();
    private Hashtable actObjs = new Hashtable();
    /// <summary>
    /// Set from the clicked template's dwParam just before its dialog prefab is loaded, and exposed
    /// through Param.
    /// </summary>
    private uint theParamOfBtn;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("acList");
        // The list is built here, once, rather than in ShowContent, so rows reflect the hero's
        // level and guild at start.
        FillScrollList();
    }

    public uint Param
    {
        get
        {
            return theParamOfBtn;
        }
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        if (null == scrollList)
        {
            return;
        }
        scrollList.ClearList(true);
    }

    public override void ShowContent()
    {
        base.ShowContent();
    }
    
    public override void HideContent()
    {
        base.HideContent();
    }

    void FillScrollList()
    {
        ReleaseObjs();
        
        foreach (QuadeNo.SActivityTemplate act in ConfigInstance.Instance().AllActivities.Values)
        {
            // Each template gets its own instance of the same row prefab, filled through the names
            // its SpriteLink maps.
            GameObject actObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_69Activities)) as GameObject;
            SpriteLink link = actObj.GetComponent<SpriteLink>();

            SpriteText name = link.GetSpriteText("name");
            LanguageManager.Instance().SetSpriteText(name, act.activityName);

            SpriteText level = link.GetSpriteText("level");
            object[] parms = new object[]{act.wLevel};
            LanguageManager.Instance().SetSpriteTextWithStringId(level, "static.activityLevel", parms);

            SpriteText info = link.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteText(info, act.activityInfo);

            SpriteText openTime = link.GetSpriteText("openTime");
            LanguageManager.Instance().SetSpriteText(openTime, act.openTime);

            SpriteText numText = link.GetSpriteText("num");
            // A count of 0 means no limit. Otherwise nCircleType picks the period: 0 is per day
            // and 1 is per week, so 3 with type 1 gives the weekly text with 3. Any other type
            // leaves the label as the prefab has it.
            if (0 == act.dwActivityNum)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(numText, "static.activity.noLimit");
            }
            else
            {
                object[] nums = new object[]{act.dwActivityNum};
                if (0 == act.nCircleType)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(numText, "static.activity.perDayNum", nums);
                }
                else if (1 == act.nCircleType)
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(numText, "static.activity.perWeekNum", nums);
                }
            }

            PackedSprite icon = link.GetPackedSprite("icon");
            // Playing animation 0, pausing it and setting a frame turns the sprite into a static
            // icon chosen by dwIcon.
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame((int)act.dwIcon);

            UIButton btn = link.GetButton("btn");
            SpriteText tip = link.GetSpriteText("tip");
            // The level check comes before the guild check: level 10 against wLevel 15 shows only
            // the level tip. Hiding works by zero scale, so the objects stay active.
            if (Hero.Instance().Level < act.wLevel)
            {
                btn.gameObject.transform.localScale = Vector3.zero;
                tip.gameObject.transform.localScale = Vector3.one;
                LanguageManager.Instance().SetSpriteTextWithStringId(tip, "static.levelLowForActivity");
            }
            else
            {
                // A guild activity needs a guild id other than INVALID_GUILDID and other than 0.
                if (act.isGuild && ((Hero.Instance().GuildId == Consts.INVALID_GUILDID) || (Hero.Instance().GuildId == 0)))
                {
                    btn.gameObject.transform.localScale = Vector3.zero;
                    tip.gameObject.transform.localScale = Vector3.one;
                    LanguageManager.Instance().SetSpriteTextWithStringId(tip, "static.activity.noInGuild");
                }
                else
                {
                    btn.gameObject.transform.localScale = Vector3.one;
                    tip.gameObject.transform.localScale = Vector3.zero;
                    EZValueChangedDelegate dele = new EZValueChangedDelegate(OnClickTakePart);
                    // The template rides on the button so OnClickTakePart can read it back from
                    // the sender.
                    btn.Data = act;
                    btn.SetValueChangedDelegate(dele);
                }
            }
            // Hashtable.Add throws on a repeated activity id, so each id can appear once here; the
            // indexer on the next line would just overwrite.
            actObjs.Add(act.wActivityId, actObj);
            activityHastable[act.wActivityId] = act;

            actObj.transform.parent = gameObject.transform;
            scrollList.AddItem(actObj);
        }
        scrollList.ScrollToItem(0, 0.5f);
    }
    
    public void OnClickTakePart(IUIObject sender)
    {
        UIButton btn = sender as UIButton;
        QuadeNo.SActivityTemplate act = btn.Data as QuadeNo.SActivityTemplate;
        theParamOfBtn = act.dwParam;
        // Resources.Load returns null when nothing has that path. The user then gets the upgrade
        // warning instead of a dialog, although Param was already updated above.
        GameObject dialogObj = Resources.Load(act.prefabForBtn) as GameObject;
        if (null == dialogObj)
        {
            Debug.LogError("Resource not found: " + act.prefabForBtn);
            ModuleDialogManager.Instance().ShowModuleDialog("warning.shouldUpgrade", "warning.shouldUpgrade.tip",
                                                            ENModuleDialogType.ModuleDlg_Cancel);
            return;
        }
        
        GameObject obj = MoveManager.Instance().PushShowObj(btn, dialogObj);
    }
    
    /// <summary>
    /// Re-enables a row's button and binds it again to the template stored for that id. Ids with no
    /// row are ignored.
    /// </summary>
    public void OnChangeBtnState(ushort activityId)
    {
        if (actObjs.Contains(activityId))
        {
            GameObject obj = actObjs[activityId] as GameObject;
            
            SpriteLink link = obj.GetComponent<SpriteLink>();
            UIButton btn = link.GetButton("btn");
            btn.controlIsEnabled = true;
            EZValueChangedDelegate dele = new EZValueChangedDelegate(OnClickTakePart);
            QuadeNo.SActivityTemplate act = activityHastable[activityId] as QuadeNo.SActivityTemplate;
            btn.Data = act;
            btn.SetValueChangedDelegate(dele);
        }
    }
}
