/*
 * Fills the list of mercenaries available for hire. Showing the container requests a list from the
 * server. OnRecvMercenaries then replaces the whole list with one entry per received player except
 * the hero and those already hired, plus a fixed helper entry while help mode is on. Entries are
 * kept in allMercs by role id, so RemoveMercenary and RefreshSinglePlayer can reach a single one.
 * A running lowest hire price is sent with each reload request.
 */
using System;
using System.Collections;
using UnityEngine;

public class MoreMercenaryContainer : IContainer
{
    //列表
    private UIScrollList scrollList;
    //当前雇佣兵列表中最低价格
    private UInt64 nowMercListlowestPrice;

    //雇佣兵列表
    private Hashtable allMercs = new Hashtable();

    static IContainer instance;

    //帮助窗口
    GameObject helpObj;

    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    /// <summary>
    /// The price bound starts at the hero's gold, so a reload before any list arrives uses that
    /// value.
    /// </summary>
    void Start()
    {
        nowMercListlowestPrice = Hero.Instance().Gold;

        SpriteLink pSprite = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        scrollList = pSprite.GetScroll("hireMore");
        UIButton pButton = pSprite.GetButton("reloadBtn");
        pButton.scriptWithMethodToInvoke = this;
        pButton.methodToInvoke = "OnReloadMercClick";
        pButton = pSprite.GetButton("searchBtn");
        pButton.scriptWithMethodToInvoke = this;
        pButton.methodToInvoke = "OnSearchMercClick";

        //帮助
        UIButton helpBtn = pSprite.GetButton("helpBtn");
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
    }

    public void OnClickHelp()
    {
        // An existing help window blocks a second one. Once it is destroyed, Unity's bool check is
        // false and the window is rebuilt. It is placed at z = -920 and not handed to the dialog
        // manager.
        if (helpObj)
            return;

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_52APDPHelp)) as GameObject;

            helpObj.transform.position = new Vector3(0.0f, 0.0f, -920.0f);

            SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
            SpriteText info = spriteLink.GetSpriteText("info");
            LanguageManager.Instance().SetSpriteTextWithStringId(info, "static.mercenaryHelpInfo");
            SpriteText ap = spriteLink.GetSpriteText("ap");
            LanguageManager.Instance().SetSpriteTextWithStringId(ap, "static.merHelpInfo1");
            SpriteText dp = spriteLink.GetSpriteText("dp");
            LanguageManager.Instance().SetSpriteTextWithStringId(dp, "static.merHelpInfo2");
        }
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    void ReleaseObjs()
    {
        // Before Start there is no scroll list to clear. Items go back to the pool here, while
        // callers destroy the OtherMercenary objects that built them.
        if (scrollList == null)
            return;
        //放回池
        PoolManager.Instance().ClearScrollList(scrollList);
    }

    public override void ShowContent()
    {
        base.ShowContent();
        PacketBuilder builder = new PacketBuilder();
        // The first request passes the hero's gold as the price bound rather than the stored
        // lowest price.
        GMNetManager.Instance().SendData(builder.CGMercenaryListReq(0, Hero.Instance().Gold), builder.GetPacket());
        return;
    }

    public void OnRecvMercenaries(GC_MERCENARY_LIST_ACK Data)
    {
        // Scroll items are returned to the pool before their OtherMercenary owners are destroyed
        // and allMercs is emptied, so each reply fully replaces the list.
        ReleaseObjs();
        foreach (OtherMercenary oldMerc in allMercs.Values)
        {
            Destroy(oldMerc.gameObject);
        }
        allMercs.Clear();

        if (HelpManager.Instance().IsInHelp())
        {
            OtherMercenary merc = OtherMercenary.CreateNewMercenary();
            merc.transform.parent = transform;

            QuadeNo.SFakeRoleTemplate FakeMer = ConfigInstance.Instance().GetFakeRoleTemplate(Consts.HELP_MERC_FAKE_ROLEID);
            merc.RoleId = Consts.HELP_MERC_FAKE_ROLEID;
            allMercs[merc.RoleId] = merc;
            scrollList.AddItem(merc.CreateMercenaryObj());

            SPlayerBaseInfo fakeMerInfo = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Consts.HELP_MERC_FAKE_ROLEID);
            // The helper's price also counts toward the lowest price, read from the base info
            // looked up by the fixed fake role id.
            UInt64 mercPrice = fakeMerInfo.qwPrice;
            if (mercPrice < nowMercListlowestPrice)
            {
                nowMercListlowestPrice = mercPrice;
            }
        }

        //加入新的以前没有的雇佣兵
        for (int i = 0; i < Data.byCount; i++)
        {
            //不添加自身
            //已经雇佣了的也不用添加
            if (Data.stMercenaryInfo[i].stBaseInfo.dwRoleId != Hero.Instance().m_Info.dwRoleId
                && !Hero.Instance().HasThisMercenary(Data.stMercenaryInfo[i].stBaseInfo.dwRoleId))
            {
                OtherMercenary merc = OtherMercenary.CreateNewMercenary();
                merc.transform.parent = transform;
                merc.RoleId = Data.stMercenaryInfo[i].stBaseInfo.dwRoleId;
                allMercs[merc.RoleId] = merc;
                scrollList.AddItem(merc.CreateMercenaryObj());
            }

            // The minimum covers every received price, including those of the hero and already
            // hired players that are not added.
            if (Data.stMercenaryInfo[i].qwHirePrice < nowMercListlowestPrice)
            {
                nowMercListlowestPrice = Data.stMercenaryInfo[i].qwHirePrice;
            }
        }

        // For example, with 1000 gold and prices 800 and 650, the bound ends at 649. An empty
        // server list resets it to the current gold, discarding even the helper's price.
        if (Data.byCount <= 0)
        {
            nowMercListlowestPrice = Hero.Instance().Gold;
        }
        else
        {
            nowMercListlowestPrice--;
        }

        // Scrolls back to the first entry over half a second.
        scrollList.ScrollToItem(0, 0.5f);
    }

    public override void HideContent()
    {
        // Same cleanup as for a new list, done before the base class hides the container.
        ReleaseObjs();
        foreach (OtherMercenary merc in allMercs.Values)
        {
            Destroy(merc.gameObject);
        }
        allMercs.Clear();

        base.HideContent();
    }

    /// <summary>
    /// 删除一个雇佣兵
    /// </summary>
    /// <param name="roleId"></param>
    public void RemoveMercenary(uint roleId)
    {
        // Unknown ids are ignored. The list item is found through the UIListItemContainer on the
        // entry's ShowObj and returned to the pool before the entry is dropped from allMercs and
        // destroyed.
        if (allMercs.Contains(roleId))
        {
            OtherMercenary merc = allMercs[roleId] as OtherMercenary;
            GameObject mercObj = merc.ShowObj;

            IUIListObject item = mercObj.GetComponent<UIListItemContainer>();

            //从scroll中移除
            PoolManager.Instance().RemoveItemFromScrollList(scrollList, item);

            allMercs.Remove(roleId);
            Destroy(merc.gameObject);

        }
    }

    /// <summary>
    /// 重释雇佣兵列表
    /// </summary>
    public void OnReloadMercClick()
    {
        PacketBuilder builder = new PacketBuilder();
        // Reload sends the stored bound in place of the hero's gold used on first show.
        GMNetManager.Instance().SendData(builder.CGMercenaryListReq(0, nowMercListlowestPrice), builder.GetPacket());
        return;
    }

    public void OnSearchMercClick()
    {
        // Each click opens a fresh calculator prefab as a modal dialog, closed by its closeBtn.
        GameObject obj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_12Calculator)) as GameObject;

        SpriteLink spriteLink = obj.GetComponent<SpriteLink>();

        UIButton exitBtn = spriteLink.GetButton("closeBtn");
        
        ModuleDialogManager.Instance().ShowCustomModuleDialog(obj, exitBtn, null);
    }

    /// <summary>
    /// 收到刷新单个玩家信息
    /// </summary>
    public void RefreshSinglePlayer(uint roleId)
    {
        // Only entries currently listed are refreshed; other ids are ignored.
        if (allMercs.Contains(roleId))
        {
            OtherMercenary merc = allMercs[roleId] as OtherMercenary;
            merc.Refresh();
        }
    }
}
