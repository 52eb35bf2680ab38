/*
 * Manages the list of players the hero can challenge. Start requests the list from the server with
 * cursor 0 during help and 65535 otherwise; the refresh button repeats the request with the last
 * cursor the server returned. OnRecvFightPlayerList stores the new cursor and requests each listed
 * player's base info. AddNewChallengePlayers keeps the players within five levels of the hero and,
 * once every expected reply has been counted, RefreshItems rebuilds the scroll list with one
 * Challenger per kept id. allChallengers maps role id to Challenger so that Refresh(roleId) can
 * update a single row.
 */
using System;
using UnityEngine;
using System.Collections;

public class ChallengesContainer : IContainer
{
    UIScrollList scrollList = null;
    SpriteLink spriteLink;

    ushort cursor = 0;
    /// <summary>
    /// Role ids (uint) to display; cleared and refilled for each list reply.
    /// </summary>
    ArrayList challengePlayers = new ArrayList();
    Hashtable allChallengers = new Hashtable();

    static IContainer instance = null;

    /// <summary>
    /// Number of base-info replies still pending for the current list.
    /// </summary>
    int showPlayerCount = 0;
    void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        scrollList = spriteLink.GetScroll("challengesList");

        // 更换挑战对象按钮
        UIButton refreshBtn = spriteLink.GetButton("refreshBtn");
        refreshBtn.scriptWithMethodToInvoke = this;
        refreshBtn.methodToInvoke = "OnRefreshClick";

        // 按照cursor从上往下的顺序拉取可挑战对象进行挑战
        if (HelpManager.Instance().IsInHelp())
        {
            Cursor = 0;
        }
        else
        {
            Cursor = 65535;
        }
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGFightPlayerListReq(Cursor), builder.GetPacket());
    }

    // 服务器下发的挑战对象游标，已挑战玩家区分
    public ushort Cursor
    {
        get
        {
            return cursor;
        }
        set
        {
            cursor = value;
        }
    }

    // 点击刷新，重新获得可挑战对象列表
    public void OnRefreshClick()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(
            builder.CGFightPlayerListReq(Cursor),  // 按照游标cursor进行挑战
            builder.GetPacket());                  // 先请求服务器下发挑战对象列表
    }

    // 接受服务器下发的挑战对象列表
    public void OnRecvFightPlayerList(GC_FIGHT_PLAYER_LIST_ACK data)
    {
        challengePlayers.Clear();
        if (HelpManager.Instance().IsInHelp())
        {
            // During help, the fake challenge id is placed first in the list.
            challengePlayers.Add(Consts.HELP_CHALLENGE_FAKE_ROLEID);
        }

        Cursor = data.wCursor;          // 获得服务器下发的挑战对象游标cursor，让客户端按照cursor的顺序进行挑战
        showPlayerCount = data.byCount; // 服务器下发的可挑战玩家人数，这个和获得的challengePlayers人数不同
        for (int i = 0; i < data.byCount; i++)
        {
            // 根据获得的挑战对象的dwRoleId查找挑战对象的类型，然后AddNewChallengePlayers方法将挑战对象逐一加入到
            // challengePlayers，而不是一次性加入
            PlayerBaseInfoRecvDelegate callback = new PlayerBaseInfoRecvDelegate(AddNewChallengePlayers);
            // The row index i + 1 travels with the request as user data.
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(data.stFightInfo[i].stBaseInfo.dwRoleId, callback, i + 1);
        }
    }

    void AddNewChallengePlayers(SPlayerBaseInfo playerInfo, object data)
    {
        // 只选取相对主角等级在±5的区间内才可以挑战
        if (playerInfo.stInfo.wLevel >= Hero.Instance().Level - 5 && playerInfo.stInfo.wLevel <= Hero.Instance().Level + 5)
        {
            challengePlayers.Add(playerInfo.stInfo.dwRoleId);
        }

        int playerInfoIndex = (int)data;
        // 若已经列举完了所有挑战对象，则进行挑战列表的刷新RefreshItems()
        if (--showPlayerCount <= 0)
        {
            RefreshItems();
        }
    }

    void OnDestroy()
    {
        ReleaseObjs();
    }

    void ReleaseObjs()
    {
        // Nothing to release before Start has found the scroll list.
        if (scrollList == null)
        {
            return;
        }
        PoolManager.Instance().ClearScrollList(scrollList);
        foreach (Challenger challenger in allChallengers.Values)
        {
            Destroy(challenger.gameObject);
        }
        allChallengers.Clear();
    }

    public void RefreshItems()
    {
        ReleaseObjs();
        foreach (uint id in challengePlayers)
        {
            // The hero's own id never gets a row.
            if (id == Hero.Instance().m_Info.dwRoleId)
            {
                continue;
            }

            Challenger challenger = Challenger.CreateChallenger();
            challenger.transform.parent = this.transform;
            challenger.RoleId = id;
            allChallengers[challenger.RoleId] = challenger;
            scrollList.AddItem(challenger.CreateChallengerObj());
        }
        // Scrolls back to the first row.
        scrollList.ScrollToItem(0, 0.5f);
    }
    // 刷新挑战对象
    public void Refresh(uint roleId)
    {
        // Ids that are not in the current list are ignored.
        if (allChallengers.Contains(roleId))
        {
            Challenger c = allChallengers[roleId] as Challenger;
            c.Refresh();
        }
    }
}
