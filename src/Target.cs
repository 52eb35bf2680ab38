/*
 * Shows the hero's daily targets. ShowContent sends a list request to the server. OnRecvTargetList
 * takes the reply data, returns the old rows to the pool, and builds one pooled row per entry with
 * a name, progress, icon and claim button. It also records a TargetState per target and gives that
 * table to Hero.TargetList. The claim button sends a reward request with its target id.
 * ChangeStateByTargetId marks a target claimed and Refresh updates its row; both rely on the
 * tables built from the last list.
 */
using UnityEngine;
using System.Collections;

public class Target : IContainer {
    private static IContainer instance;
    private SpriteLink spriteLink;
    private UIScrollList2D scrollList;
    /// <summary>
    /// Both tables are keyed by target id and rebuilt from each list: one holds row objects, the
    /// other the TargetState records handed to Hero.
    /// </summary>
    private Hashtable targetHastable = new Hashtable();
    private Hashtable targetState = new Hashtable();
    
    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }
    
    // Use this for initialization
    void Start() {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("tList") as UIScrollList2D;
    }

    public void  RequestTargetFormServer()
    {
        PacketBuilder pk = new PacketBuilder();
        GMNetManager.Instance().SendData(pk.CGGetDailyTargetListReq(), pk.GetPacket());
    }

    public void OnRecvTargetList(GC_GET_DAILY_TARGET_LIST_ACK Data)
    {
        // Old rows go back to the pool and both tables are emptied first, so Add never meets an id
        // from the previous list.
        ReleaseObjs();
        targetHastable.Clear();
        targetState.Clear();
        
        // Walks dwCount entries of stList, which must hold at least that many.
        for (int i = 0; i < Data.dwCount; i++)
        {
            QuadeNo.STargetInfo info = ConfigInstance.Instance().GetTarGetInfoById(Data.stList[i].dwTargetId);
            // Rows come from PoolManager and go back to it through ClearScrollList in ReleaseObjs.
            GameObject _itemObj = PoolManager.Instance().FetchObj(Consts.ResPrefabPath + Consts.Res_70Target);
            SpriteLink link =  _itemObj.GetComponent<SpriteLink>();
            
            SpriteText name = link.GetSpriteText("name");
            LanguageManager.Instance().SetSpriteTextWithStringId(name, info.targetName);

            SpriteText num  = link.GetSpriteText("num");
            // Progress reads as (done/max), for example (3/5).
            num.Text = "(" +  Data.stList[i].dwDoCount + "/" + Data.stList[i].dwMaxDoCount + ")";

            PackedSprite packedSprite = link.GetPackedSprite("icon");
            packedSprite.PlayAnim(0);
            packedSprite.PauseAnim();
            packedSprite.SetCurFrame((int)info.dwIcon);

            UIButton  getBtn  =  link.GetButton("getBtn");
            SpriteText getReward = link.GetSpriteText("getReward");
            // Below max, the button is disabled and marked unfinished. At max, a nonzero
            // byExchanged means the reward was already claimed, and zero enables the button with
            // the target id as its Data.
            if (Data.stList[i].dwDoCount < Data.stList[i].dwMaxDoCount)
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(getReward, "static.target.unfinished");
                getBtn.controlIsEnabled = false;
            }
            else
            {
                bool bResult = (Data.stList[i].byExchanged==0 ?false :true);
                if (bResult)
                {
                    getBtn.controlIsEnabled = false;
                    LanguageManager.Instance().SetSpriteTextWithStringId(getReward, "static.target.getRewardAlreadly");
                }
                else
                {
                    getBtn.controlIsEnabled = true;
                    LanguageManager.Instance().SetSpriteTextWithStringId(getReward, "static.target.getReward");
                    EZValueChangedDelegate getBtnDelegate = new EZValueChangedDelegate(OnClickGetReward);
                    getBtn.Data = Data.stList[i].dwTargetId;
                    getBtn.SetValueChangedDelegate(getBtnDelegate);
                }
            }
            targetHastable.Add(Data.stList[i].dwTargetId, _itemObj);
            TargetState state  = new TargetState();
            state.dwTargetId = Data.stList[i].dwTargetId;
            state.dwDoCount  = Data.stList[i].dwDoCount;
            state.dwMaxCount =Data.stList[i].dwMaxDoCount;
            state.isGetReward = (Data.stList[i].byExchanged == 0 ? false : true);
            targetState.Add(state.dwTargetId, state);
            
            _itemObj.transform.parent = gameObject.transform;
            scrollList.AddItem(_itemObj);
        }
        Hero.Instance().TargetList = targetState;
        scrollList.ScrollToItem(0, 0.0f);
    }

    public override void ShowContent()
    {
        base.ShowContent();
        RequestTargetFormServer();
    }

    public override void HideContent()
    {
        ReleaseObjs();
        // The rows went back to the pool with ReleaseObjs, so only the table is cleared.
        targetHastable.Clear();
        base.HideContent();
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
        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public void OnClickGetReward(IUIObject sender)
    {
        // Data holds the target id set when the row was built; the unboxing cast requires it to be
        // a uint.
        uint targetId = (uint)((IEZDragDrop)sender).Data;
        PacketBuilder pk = new PacketBuilder();
        GMNetManager.Instance().SendData(pk.CGGetDailyTargetReq(targetId), pk.GetPacket());
    }

    /// <summary>
    /// targetId must be in the current list. Marks the target done and claimed, hands the table to
    /// Hero again, and disables that row's button.
    /// </summary>
    public void ChangeStateByTargetId(uint targetId)
    {
        TargetState state = targetState[targetId] as TargetState;
        state.dwDoCount = state.dwMaxCount;
        state.isGetReward = true;
        targetState[targetId] = state;
        Hero.Instance().TargetList = targetState;
        Refresh(targetId);
    }
    
    /// <summary>
    /// Needs a row for targetId in targetHastable, which HideContent empties.
    /// </summary>
    public void Refresh(uint targetId)
    {
        GameObject targetObj = targetHastable[targetId] as GameObject;
        SpriteLink link = targetObj.GetComponent<SpriteLink>();
        UIButton  getBtn  =  link.GetButton("getBtn");
        SpriteText getReward = link.GetSpriteText("getReward");
        getBtn.controlIsEnabled = false;
        LanguageManager.Instance().SetSpriteTextWithStringId(getReward, "static.target.getRewardAlreadly");
    }
}
