/*
 * Shows a side-by-side comparison panel for another player, filled from a query-info reply, next
 * to the local hero, and wires the panel's action buttons. SetInfo fills the labels in one pass
 * and caches spriteLink and several labels in fields. Asynchronous callbacks for guild, owner and
 * head-image data later write into those cached labels, and most of them return early if SetInfo
 * has not run yet. Update re-checks the attack cooldown once per second, Refresh re-reads hero
 * state after actions, and RemoveMerc edits the cached mercenary list. A separate flow builds a
 * wanted panel, sends the wanted request and reacts to result codes through WantErrorCode and
 * OnRecvWantedConfirm.
 */
using System.Collections;
using UnityEngine;
using System;
using QuadeNo;

/// <summary>
/// Lives on the panel root next to a SpriteLink component; OnDestroy removes the panel's entry from
/// OtherPlayerMgr under RoleId.
/// </summary>
public class OtherPlayer : MonoBehaviour
{
    private const float CHECK_TIME = 1;
    /// <summary>
    /// Set only in SetInfo. The network callbacks and Refresh test it for null, so a reply that
    /// arrives before SetInfo changes nothing.
    /// </summary>
    private SpriteLink spriteLink = null;

    //button check time
    float m_fElapse = 0;

    //player guild button
    private UIButton playerGuildBtn = null;
    /// <summary>
    /// Guild labels for the other player (player*) and the hero (self*) are kept in fields because
    /// the guild replies fill them after SetInfo has returned.
    /// </summary>
    private SpriteText playerGuildName = null;
    private SpriteText playerGuildPosition = null;
    private SpriteText playerGuildDonation = null;
    private UIButton selfGuildBtn = null;
    private SpriteText selfGuildName = null;
    private SpriteText selfGuildPosition = null;
    private SpriteText selfGuildDonation = null;

    /// <summary>
    /// These labels show guild-based percentages. They read 0% when there is no guild or when guild
    /// activity is below the threshold.
    /// </summary>
    private SpriteText playerCritical = null;
    private SpriteText playerDodge = null;
    private SpriteText selfCritical = null;
    private SpriteText selfDodge = null;

    private SpriteText playerShowGuildName = null;

    private GameObject hpRecoverObj = null;
    private GameObject spRecoverObj = null;
    /// <summary>
    /// Assigned when the prop panel is built, so OnClickRechargeBtn can pass it to PushShowObj as
    /// the source button.
    /// </summary>
    private UIButton rechargeBtn = null;

    /// <summary>
    /// These marks are shown by scaling to one and hidden by scaling to zero. SetInfo looks them up
    /// and Refresh re-evaluates them.
    /// </summary>
    private PackedSprite arenaMark = null;
    private PackedSprite wantedMark = null;

    /// <summary>
    /// Holds whichever of attackBtn or attack1Btn SetInfo picks. It stays null until then, so
    /// Update skips its check before SetInfo runs.
    /// </summary>
    private UIButton attackBtn = null;
    /// <summary>
    /// Target role id, set through RoleId before SetInfo. SetInfo reads it for the wanted, arena,
    /// follow, hire and cooldown checks; it is never copied from m_Info.dwRoleId here.
    /// </summary>
    private uint roleId = 0;

    /// <summary>
    /// Latest info record for the other player. SetInfo replaces it as a whole, while RemoveMerc
    /// and Refresh edit it in place.
    /// </summary>
    public QUERY_PLAYER_INFO m_Info = new QUERY_PLAYER_INFO();

    public uint RoleId
    {
        get
        {
            return roleId;
        }
        set
        {
            roleId = value;
        }
    }

    /// <summary>
    /// Registers the panel's close button with MoveManager, so closing goes through MoveManager's
    /// panel handling.
    /// </summary>
    void Start()
    {
        SpriteLink rootLink = gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = rootLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
    }

    /// <summary>
    /// About once per second, enables the attack button when the cooldown for roleId has run out
    /// and the target still has HP above zero; otherwise it disables the button. Example: with 0.4
    /// s frames, a check runs at 1.2 s and 0.2 s carries into the next window.
    /// </summary>
    void Update()
    {
        // check battle button
        m_fElapse += Time.deltaTime;
        if (m_fElapse >= 1.0f)
        {
            if(attackBtn != null)
            {
                bool bIsOver = BattleTimeSaveFile.Instance().isCdTimeOver(roleId);
                if(bIsOver&&m_Info.dwHP >0)
                {
                    attackBtn.controlIsEnabled = true;
                    // The handler is wired by method name as a string, so renaming OnBattleClick
                    // breaks this link without a compile error.
                    attackBtn.scriptWithMethodToInvoke = this;
                    attackBtn.methodToInvoke = "OnBattleClick";
                }
                else
                {
                    attackBtn.controlIsEnabled = false;
                }
            }
            m_fElapse -= 1.0f;
        }
    }

    /// <summary>
    /// Returns the same array that RemoveMerc shifts in place. Only the entries below
    /// m_Info.byMercenaryCount are kept current.
    /// </summary>
    public uint[] GetMercs()
    {
        return m_Info.dwMercenaryInfo;
    }

    /// <summary>
    /// Fills the comparison panel from a query reply in this order: the other player's stats, then
    /// the hero's stats, then the info strip and the action buttons. RoleId must be set first,
    /// because several branches read RoleId rather than m_Info.dwRoleId. Guild and owner details
    /// are requested asynchronously and written later by callbacks into the label fields cached
    /// here.
    /// </summary>
    public void SetInfo(GC_QUERY_PLAYER_INFO_ACK Data)
    {
        m_Info = Data.stInfo;
        spriteLink = gameObject.GetComponent<SpriteLink>();
        
        SpriteText spriteText;
        spriteText = spriteLink.GetSpriteText("uId");
        // Numeric values are turned into text by concatenating them with string.Empty; this
        // pattern repeats throughout the panel.
        spriteText.Text = string.Empty + m_Info.dwRoleId;

        // Both marks start hidden, and the checks below reveal them when they apply.
        arenaMark = spriteLink.GetPackedSprite("arenaMark");
        arenaMark.transform.localScale = Vector3.zero;
        wantedMark = spriteLink.GetPackedSprite("wantedMark");
        wantedMark.transform.localScale = Vector3.zero;

        if(wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }

        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }
        
        spriteText = spriteLink.GetSpriteText("playerName");
        // For role ids at or below MAX_FAKE_ROLEID, the name bytes go through
        // SetSpriteTextWithStringId as a string id for lookup. Higher ids set the name text
        // directly.
        if (RoleId <= Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Utility.BytesToString(m_Info.szName));
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(m_Info.szName));
        }

        //hp
        spriteText = spriteLink.GetSpriteText("playerHP");
        spriteText.Text = string.Empty + m_Info.dwMaxHP;
        //energy
        spriteText = spriteLink.GetSpriteText("playerEnergy");
        spriteText.Text = string.Empty + m_Info.dwMaxEP;
        //sp
        spriteText = spriteLink.GetSpriteText("playerSP");
        spriteText.Text = string.Empty + m_Info.dwMaxSP;
        //force
        spriteText = spriteLink.GetSpriteText("playerForce");
        spriteText.Text = string.Empty + m_Info.dwForce;
        //attack
        spriteText = spriteLink.GetSpriteText("playerAttack");
        // Displayed attack is stat AP plus equipment AP, cast to uint after the sum. For example,
        // 120 + 35 shows 155. Defence below is built the same way from the DP fields.
        spriteText.Text = string.Empty + (uint)(m_Info.dwPropAP + m_Info.dwEquipAP);
        //defence
        spriteText = spriteLink.GetSpriteText("playerDefence");
        spriteText.Text = string.Empty + (uint)(m_Info.dwPropDP + m_Info.dwEquipDP);

        playerCritical = spriteLink.GetSpriteText("playerCritical");
        playerDodge = spriteLink.GetSpriteText("playerDodge");

        // A master id other than INVALID_ROLEID means the target has an owner. The owner's name,
        // level and avatar arrive through OnOtherOwnerPlayerInfoRecved, and the owner icon button
        // stores the master id in Data for OnClickViewOtherOwner.
        if(m_Info.dwMasterId != Consts.INVALID_ROLEID)
        {
            //other mercenary
            PlayerBaseInfoRecvDelegate playerInfoCallback = OnOtherOwnerPlayerInfoRecved;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(m_Info.dwMasterId, playerInfoCallback, null);

            UIButton ownerIconBtn = spriteLink.GetButton("playerOwnerIconBtn");
            EZValueChangedDelegate clickDelegate = OnClickViewOtherOwner;
            ownerIconBtn.SetValueChangedDelegate(clickDelegate);
            ownerIconBtn.Data = m_Info.dwMasterId;
        }
        else
        {
            // With no owner, the owner name and level are blanked and the owner icon shows the
            // INVALID_ROLE_AVATAR frame.
            SpriteText mercenaryName = spriteLink.GetSpriteText("playerOwner");
            LanguageManager.Instance().SetSpriteText(mercenaryName, "");
            mercenaryName = spriteLink.GetSpriteText("playerOwnerLevel");
            mercenaryName.Text = "";

            PackedSprite mercenaryIcon = spriteLink.GetPackedSprite("playerOwnerIcon");
            // PlayAnim(0) followed by PauseAnim freezes the sprite, so SetCurFrame shows one fixed
            // avatar frame instead of animating; the same sequence is used for each avatar below.
            mercenaryIcon.PlayAnim(0);
            mercenaryIcon.PauseAnim();
            mercenaryIcon.SetCurFrame(Consts.INVALID_ROLE_AVATAR);
        }

        PackedSprite otherIcon = spriteLink.GetPackedSprite("playerIcon");
        // The icon is switched on so it can be configured. It is switched back off further down
        // when this component's object is inactive.
        if (!otherIcon.gameObject.active)
        {
            otherIcon.gameObject.SetActiveRecursively(true);
        }

        otherIcon.PlayAnim(0);
        otherIcon.PauseAnim();
        // The avatar frame comes from gender and race. The head image loaded afterwards replaces
        // it through OnHeadIconLoaded.
        otherIcon.SetCurFrame(Consts.GetRoleAvatar(m_Info.byGender, m_Info.byRace));
        
        PackedSprite otherFrame = spriteLink.GetPackedSprite("playerBG");
        if (!otherFrame.gameObject.active)
        {
            otherFrame.gameObject.SetActiveRecursively(true);
        }
        otherFrame.PlayAnim(0);
        otherFrame.PauseAnim();
        otherFrame.SetCurFrame(Consts.GetRoleAvatar(m_Info.byGender, m_Info.byRace));

        //load head icon
        MaterialLoadedDelegate thumbnailMaterialLoadedDelegate = OnHeadIconLoaded;
        // For role ids at or below MAX_FAKE_ROLEID, the image key is a JSON object with type "0"
        // and the szImage text as url. Higher ids pass the szImage text itself as the key.
        if (RoleId <= Consts.MAX_FAKE_ROLEID)
        {
            Hashtable roleData = new Hashtable();
            roleData["type"] = "" + 0;
            roleData["url"] = Utility.BytesToString(m_Info.szImage);
            string roleKey = MiniJSON.jsonEncode(roleData);
            ImageManager.Instance().GetMaterial(roleKey, thumbnailMaterialLoadedDelegate, otherIcon);
        }
        else
        {
            ImageManager.Instance().GetMaterial(Utility.BytesToString(m_Info.szImage), thumbnailMaterialLoadedDelegate, otherIcon);
        }
        
        // active here is the state of this component's game object. When the panel object is
        // inactive, the icon goes back to inactive after setup.
        if(false == active)
        {
            otherIcon.gameObject.SetActiveRecursively(false);
        }
        
        // set hired price
        spriteText = spriteLink.GetSpriteText("playerValue");
        // The hire price is printed as the raw qwHirePrice value with no formatting.
        spriteText.Text = string.Empty + m_Info.qwHirePrice;
        // set attack bonus
        spriteText = spriteLink.GetSpriteText("playerAttackBonus");
        // The bonus is the attack sum multiplied by the MersBonus config value and truncated to
        // uint. For example, 200 with MersBonus 0.15 shows 30. The defence bonus uses the same
        // rule.
        spriteText.Text = string.Empty + (uint)((m_Info.dwPropAP + m_Info.dwEquipAP) * ConfigInstance.Instance().GetConsts.MersBonus);
        // set defence bonus
        spriteText = spriteLink.GetSpriteText("playerDefenceBonus");
        spriteText.Text = string.Empty + (uint)((m_Info.dwPropDP + m_Info.dwEquipDP) * ConfigInstance.Instance().GetConsts.MersBonus);
        // set mercenaries number
        spriteText = spriteLink.GetSpriteText("playerMercenaries");
        spriteText.Text = string.Empty + m_Info.byMercenaryCount;
        UIButton mercsViewBtn = spriteLink.GetButton("playerMercsBtn");
        // With zero mercenaries the view button is disabled. Otherwise it stores RoleId in Data,
        // and OnPlayerMercsViewClick casts that value back to uint.
        if(m_Info.byMercenaryCount == 0)
        {
            mercsViewBtn.controlIsEnabled = false;
        }
        else
        {
            EZValueChangedDelegate mercsViewDelegate = OnPlayerMercsViewClick;
            mercsViewBtn.SetValueChangedDelegate(mercsViewDelegate);
            mercsViewBtn.Data = RoleId;
        }

        playerGuildBtn = spriteLink.GetButton("playerGuild");
        playerGuildName = spriteLink.GetSpriteText("playerGuildName");
        playerGuildPosition = spriteLink.GetSpriteText("playerGuildPosition");
        playerGuildDonation = spriteLink.GetSpriteText("playerGuildDonation");
        playerShowGuildName = spriteLink.GetSpriteText("playerShowGuildName");
        
        // A guild id of 0 and a guild id of INVALID_GUILDID both count as no guild. In that case
        // the plain attackBtn is used, the guild labels get the no-guild strings, and critical and
        // dodge read 0%.
        if (m_Info.dwGuildId == 0 || m_Info.dwGuildId == Consts.INVALID_GUILDID)
        {
            attackBtn = spriteLink.GetButton("attackBtn");
            UIButton attackBtn2 = spriteLink.GetButton("attack1Btn");
            attackBtn2.gameObject.transform.localScale = Vector3.zero;
            playerGuildBtn.controlIsEnabled = false;
            LanguageManager.Instance().SetSpriteTextWithStringId(playerGuildName, "static.noGuild");
            LanguageManager.Instance().SetSpriteTextWithStringId(playerGuildPosition, "static.noPost");
            LanguageManager.Instance().SetSpriteTextWithStringId(playerShowGuildName, "static.noGuild");
            playerGuildDonation.Text = "0";
            playerCritical.Text = "0%";
            playerDodge.Text = "0%";
        }
        else
        {            
            // If the target is in the hero's guild, attack1Btn is used and attackBtn is hidden;
            // otherwise the reverse. The unused button is collapsed to zero scale, and the chosen
            // one is scaled back to one before the cooldown check below.
            if(m_Info.dwGuildId == Hero.Instance().m_Info.dwGuildId)
            {
                attackBtn = spriteLink.GetButton("attack1Btn");
                UIButton attackBtn2 = spriteLink.GetButton("attackBtn");
                attackBtn2.gameObject.transform.localScale = Vector3.zero;              
            }
            else
            {
                attackBtn = spriteLink.GetButton("attackBtn");
                UIButton attackBtn2 = spriteLink.GetButton("attack1Btn");
                attackBtn2.gameObject.transform.localScale = Vector3.zero;
            }
			
            GuildBaseInfoRecvDelegate guildInfoCallback = OnGuildBaseInfoRecv;
            // Guild name, title, donation, critical and dodge arrive later in OnGuildBaseInfoRecv.
            // The guild button stores the guild id in Data for OnClickViewOtherGuild.
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(m_Info.dwGuildId, m_Info.dwRoleId, guildInfoCallback, null); 
            playerGuildBtn.controlIsEnabled = true;
            EZValueChangedDelegate checkGuildDelegate = OnClickViewOtherGuild;
            playerGuildBtn.SetValueChangedDelegate(checkGuildDelegate);
            playerGuildBtn.Data = m_Info.dwGuildId;
        }

        // win
        spriteText = spriteLink.GetSpriteText("playerWin");
        // Win and loss counts come straight from the reply and are not refreshed afterwards.
        spriteText.Text = string.Empty + m_Info.dwWin;
        // lose
        spriteText = spriteLink.GetSpriteText("playerLose");
        spriteText.Text = string.Empty + m_Info.dwLose;

        //---------------------------------------------------------------------------------
        //self information
        //---------------------------------------------------------------------------------

        // set role name
        spriteText = spriteLink.GetSpriteText("selfName");
        // The hero side mirrors the player side but reads Hero.Instance() directly, so its values
        // are only as fresh as the last SetInfo or Refresh.
        LanguageManager.Instance().SetSpriteText(spriteText, Hero.Instance().Name);
        
        //hp
        spriteText = spriteLink.GetSpriteText("selfHP");
        spriteText.Text = string.Empty + Hero.Instance().HPMax;
        //energy
        spriteText = spriteLink.GetSpriteText("selfEnergy");
        spriteText.Text = string.Empty + Hero.Instance().EPMax;
        //sp
        spriteText = spriteLink.GetSpriteText("selfSP");
        spriteText.Text = string.Empty + Hero.Instance().SPMax;
        //force
        spriteText = spriteLink.GetSpriteText("selfForce");
        spriteText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;
        //attack
        spriteText = spriteLink.GetSpriteText("selfAttack");
        spriteText.Text = string.Empty + (uint)(Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        //defence
        spriteText = spriteLink.GetSpriteText("selfDefence");
        spriteText.Text = string.Empty + (uint)(Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);

        selfCritical = spriteLink.GetSpriteText("selfCritical");
        selfDodge = spriteLink.GetSpriteText("selfDodge");

        // If the hero has an owner, that owner is loaded the same way into the self owner fields,
        // through OnSelfOwnerPlayerInfoRecved.
        if(Hero.Instance().m_Prop.dwMasterId != Consts.INVALID_ROLEID)
        {
            //my mercenary
            PlayerBaseInfoRecvDelegate playerInfoCallback = OnSelfOwnerPlayerInfoRecved;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Hero.Instance().m_Prop.dwMasterId, playerInfoCallback, null);

            UIButton ownerIconBtn = spriteLink.GetButton("selfOwnerIconBtn");
            EZValueChangedDelegate clickDelegate = OnClickViewSelfOwner;
            ownerIconBtn.SetValueChangedDelegate(clickDelegate);
            ownerIconBtn.Data = Hero.Instance().m_Prop.dwMasterId;
        }
        else
        {
            SpriteText mercenaryName = spriteLink.GetSpriteText("selfOwner");
            LanguageManager.Instance().SetSpriteText(mercenaryName, "");
            mercenaryName = spriteLink.GetSpriteText("selfOwnerLevel");
            LanguageManager.Instance().SetSpriteText(mercenaryName, "");

            PackedSprite mercenaryIcon = spriteLink.GetPackedSprite("selfOwnerIcon");
            mercenaryIcon.PlayAnim(0);
            mercenaryIcon.PauseAnim();
            mercenaryIcon.SetCurFrame(Consts.INVALID_ROLE_AVATAR);
        }

        // set hired price
        spriteText = spriteLink.GetSpriteText("selfValue");
        spriteText.Text = string.Empty + Hero.Instance().m_Info.qwHirePrice;
        // set attack bonus
        spriteText = spriteLink.GetSpriteText("selfAttackBonus");
        spriteText.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP) * ConfigInstance.Instance().GetConsts.MersBonus);
        // set defence bonus
        spriteText = spriteLink.GetSpriteText("selfDefenceBonus");
        spriteText.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP) * ConfigInstance.Instance().GetConsts.MersBonus);

        // set mercenaries number
        spriteText = spriteLink.GetSpriteText("selfMercenaries");
        // The hero's mercenary count comes from the size of the Mercenaries collection, not from a
        // stored counter.
        spriteText.Text = string.Empty + Hero.Instance().Mercenaries.Count;

        UIButton mySelfMercsViewBtn = spriteLink.GetButton("selfMercsBtn");
        if(Hero.Instance().Mercenaries.Count == 0)
        {
            mySelfMercsViewBtn.controlIsEnabled = false;
        }
        else
        {
            EZValueChangedDelegate mercsViewDelegate = OnSelfMercsViewClick;
            mySelfMercsViewBtn.SetValueChangedDelegate(mercsViewDelegate);
            mySelfMercsViewBtn.Data = Hero.Instance().m_Info.dwRoleId;
        }

        selfGuildBtn = spriteLink.GetButton("selfGuild");
        selfGuildName = spriteLink.GetSpriteText("selfGuildName");
        selfGuildPosition = spriteLink.GetSpriteText("selfGuildPosition");
        selfGuildDonation = spriteLink.GetSpriteText("selfGuildDonation");
        // The hero's guild follows the same rule: 0 or INVALID_GUILDID means no guild. Otherwise
        // the details arrive later in OnSelfGuildBaseInfoRecv.
        if (Hero.Instance().GuildId == 0 || Hero.Instance().GuildId == Consts.INVALID_GUILDID)
        {
            selfGuildBtn.controlIsEnabled = false;
            LanguageManager.Instance().SetSpriteTextWithStringId(selfGuildName, "static.noGuild");
            LanguageManager.Instance().SetSpriteTextWithStringId(selfGuildPosition, "static.noPost");
            selfGuildDonation.Text = "0";
            selfCritical.Text = "0%";
            selfDodge.Text = "0%";
        }
        else
        {
            GuildBaseInfoRecvDelegate guildInfoCallback = OnSelfGuildBaseInfoRecv;
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId, guildInfoCallback, null); 
            selfGuildBtn.controlIsEnabled = true;
            EZValueChangedDelegate checkGuildDelegate = OnClickViewSelfGuild;
            selfGuildBtn.SetValueChangedDelegate(checkGuildDelegate);
            selfGuildBtn.Data = Hero.Instance().GuildId;
        }

        // win
        spriteText = spriteLink.GetSpriteText("selfWin");
        // The hero's win and loss fields are named dwWins and dwFails, unlike the dwWin and dwLose
        // fields on the target's record.
        spriteText.Text = string.Empty + Hero.Instance().m_Info.dwWins;
        // lose
        spriteText = spriteLink.GetSpriteText("selfLose");
        spriteText.Text = string.Empty + Hero.Instance().m_Info.dwFails;

        //---------------------------------------------------------------------------------
        //check player info
        //---------------------------------------------------------------------------------

        spriteText = spriteLink.GetSpriteText("playerShowName");
        // The info strip repeats the name with the same MAX_FAKE_ROLEID rule used for the stats
        // header.
        if (RoleId <= Consts.MAX_FAKE_ROLEID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Utility.BytesToString(m_Info.szName));
        }
        else
        {
            LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(m_Info.szName));
        }

        spriteText = spriteLink.GetSpriteText("playerShowLevel");
        spriteText.Text = string.Empty + m_Info.wLevel;

        spriteText = spriteLink.GetSpriteText("playerShowRace");
        // Race is 1-based here: race 1 reads ProfessionStr[0]. Race 0 leaves the label as it was.
        if(m_Info.byRace >= 1)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, Consts.ProfessionStr[(int)m_Info.byRace - 1]);
        }

        spriteText = spriteLink.GetSpriteText("playerShowGold");
        spriteText.Text = string.Empty + m_Info.qwGold;

        // The back button is wired by method name to OnBackCityClick, which closes all panels.
        UIButton backBtn = spriteLink.GetButton("backCity");
        backBtn.scriptWithMethodToInvoke = this;
        backBtn.methodToInvoke = "OnBackCityClick";

        //---------------------------------------------------------------------------------
        //begin
        //---------------------------------------------------------------------------------

        // battle button

        attackBtn.gameObject.transform.localScale = Vector3.one;
        // Runs the same cooldown and HP check as Update, but immediately, so the button is in the
        // right state before the first one-second tick.
        bool bIsOver = BattleTimeSaveFile.Instance().isCdTimeOver(roleId);
        if(bIsOver&&m_Info.dwHP >0)
        {
            attackBtn.controlIsEnabled = true;
            attackBtn.scriptWithMethodToInvoke = this;
            attackBtn.methodToInvoke = "OnBattleClick";
        }
        else
        {
            attackBtn.controlIsEnabled = false;
        }

        UIButton wantedBtn = spriteLink.GetButton("wantBtn");
        // Wanted is offered only when both the hero and the target are at least MinWantedLevel.
        // Otherwise the button is disabled and gets no handler.
        if (Hero.Instance().Level < ConfigInstance.Instance().GetConsts.MinWantedLevel || 
            m_Info.wLevel < ConfigInstance.Instance().GetConsts.MinWantedLevel)
        {
            wantedBtn.controlIsEnabled = false;
        }
        else
        {
            wantedBtn.scriptWithMethodToInvoke = this;
            wantedBtn.methodToInvoke = "OnWantedClick";
        }

        UIButton giveBtn = spriteLink.GetButton("giftBtn");
        EZValueChangedDelegate giveDelegate = OnGiftClick;
        giveBtn.SetValueChangedDelegate(giveDelegate);

        UIButton chatBtn = spriteLink.GetButton("chatBtn");
        EZValueChangedDelegate chatDelegate = OnChatClick;
        chatBtn.SetValueChangedDelegate(chatDelegate);

        UIButton followBtn = spriteLink.GetButton("followBtn");
        followBtn.scriptWithMethodToInvoke = this;
        spriteText = spriteLink.GetSpriteText("followBtnText");
        // The follow button flips between follow and unfollow handlers and labels, depending on
        // whether the hero already follows RoleId.
        if (Hero.Instance().IsFollowingPlayer(RoleId))
        {
            followBtn.methodToInvoke = "OnUnfollowClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.unfollow");
        }
        else
        {
            followBtn.methodToInvoke = "OnFollowClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.follow");
        }
        
        UIButton hireBtn = spriteLink.GetButton("hireBtn");
        // Hire is offered only when both levels reach MinHireLevel. If the target is already the
        // hero's mercenary, the same button fires the mercenary after a confirmation instead of
        // hiring.
        if(Hero.Instance().Level < ConfigInstance.Instance().GetConsts.MinHireLevel ||
            m_Info.wLevel < ConfigInstance.Instance().GetConsts.MinHireLevel)
        {
            hireBtn.controlIsEnabled = false;
        }
        else
        {
            hireBtn.scriptWithMethodToInvoke = this;
            spriteText = spriteLink.GetSpriteText("hireBtnText");            
            if(Hero.Instance().HasThisMercenary(RoleId))
            {
                hireBtn.methodToInvoke = "OnFireClick";
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.drop");
            }
            else
            {
                hireBtn.methodToInvoke = "OnHireClick";
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.hire");
            }
        }
        // Updates the scroll list's camera after the panel content has been set; Refresh ends the
        // same way.
        UIScrollList list = spriteLink.GetScroll("scrollList");
        list.UpdateCamera();
    }

    /// <summary>
    /// Callback for the other player's guild request. It returns early when SetInfo has not cached
    /// the link or the name labels, then writes guild name, title and donation. Titles 0 to 2 index
    /// GuildPositionStringId; a larger value is logged and the position label keeps its earlier
    /// text.
    /// </summary>
    private void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (spriteLink == null)
        {
            return;
        }

        if (playerGuildName == null)
        {
            return;
        }
        if (playerShowGuildName == null)
        {
            return;
        }

        LanguageManager.Instance().SetSpriteText(playerGuildName, Utility.BytesToString(info.szName));
        LanguageManager.Instance().SetSpriteText(playerShowGuildName, Utility.BytesToString(info.szName));
        if (info.bySelfTitle <= 2)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(playerGuildPosition, Consts.GuildPositionStringId[(int)info.bySelfTitle]);
        }
        else
        {
            Debug.LogError("Guild position error: " + info.bySelfTitle);
        }

        // A Unity object used as a bool is an existence check, so a label that was destroyed is
        // skipped.
        if(playerGuildDonation)
        {
            playerGuildDonation.Text = string.Empty + info.dwSelfContribution;
        }

        // Critical and dodge show only when guild activity reaches MIN_ACTIVITY. For example,
        // wCritical 5 and wMiss 3 display 5% and 3%; below the threshold both read 0%.
        if (info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            // display critical and miss
            if (playerCritical)
            {
                playerCritical.Text = string.Empty + info.wCritical + "%";
            }
            if (playerDodge)
            {
                playerDodge.Text = string.Empty + info.wMiss + "%";
            }
        }
        else
        {
            if (playerCritical)
            {
                playerCritical.Text = "0%";
            }
            if (playerDodge)
            {
                playerDodge.Text = "0%";
            }
        }
    }

    /// <summary>
    /// Removes this panel's entry from OtherPlayerMgr, keyed by RoleId. This matches the
    /// AddOtherPanel registration done when comparison panels are opened.
    /// </summary>
    void OnDestroy()
    {
        OtherPlayerMgr.Instance().RemoveOtherPlayer(RoleId);
    }

    /// <summary>
    /// Same as OnGuildBaseInfoRecv but for the hero's guild labels. Its early-return test covers
    /// only the name and position labels.
    /// </summary>
    private void OnSelfGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (selfGuildName == null)
        {
            return;
        }
        if (selfGuildPosition == null)
        {
            return;
        }
        LanguageManager.Instance().SetSpriteText(selfGuildName, Utility.BytesToString(info.szName));
        if (info.bySelfTitle <= 2)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(selfGuildPosition, Consts.GuildPositionStringId[(int)info.bySelfTitle]);
        }
        else
        {
            Debug.LogError("Self Guild position error: " + info.bySelfTitle);
        }

        if (selfGuildDonation)
        {
            selfGuildDonation.Text = string.Empty + info.dwSelfContribution;
        }

        if (info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            // display critical and miss
            if (selfCritical)
            {
                selfCritical.Text = string.Empty + info.wCritical + "%";
            }
            if (selfDodge)
            {
                selfDodge.Text = string.Empty + info.wMiss + "%";
            }
        }
        else
        {
            if (selfCritical)
            {
                selfCritical.Text = "0%";
            }
            if (selfDodge)
            {
                selfDodge.Text = "0%";
            }
        }
    }

    /// <summary>
    /// Shared by the head-image requests in this class; obj is the PackedSprite that was passed to
    /// GetMaterial. The loaded material replaces the sprite's own, and the full 0..1 UV rectangle
    /// makes the whole texture show instead of an atlas frame.
    /// </summary>
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }
        PackedSprite sprite = obj as PackedSprite;

        if (null != sprite)
        {
            sprite.SetMaterial(material);
            sprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }

    /// <summary>
    /// Closes all panels managed by MoveManager, including this one.
    /// </summary>
    private void OnBackCityClick()
    {
        MoveManager.Instance().CloseAll();
    }

    /// <summary>
    /// Fills the hero's owner name, level and avatar frame, then requests the owner's head image
    /// into the same sprite.
    /// </summary>
    private void OnSelfOwnerPlayerInfoRecved(SPlayerBaseInfo info, object obj)
    {
        if (null == spriteLink)
        {
            return;
        }
        SpriteText spriteText;
        spriteText = spriteLink.GetSpriteText("selfOwner");
        LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.stInfo.szName));
        spriteText = spriteLink.GetSpriteText("selfOwnerLevel");
        spriteText.Text = string.Empty + info.stInfo.wLevel;

        PackedSprite mercenaryIcon = spriteLink.GetPackedSprite("selfOwnerIcon");
        mercenaryIcon.PlayAnim(0);
        mercenaryIcon.PauseAnim();
        mercenaryIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        MaterialLoadedDelegate thumbnailMaterialLoadedDelegate = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), thumbnailMaterialLoadedDelegate, mercenaryIcon);
    }

    /// <summary>
    /// Opens a comparison panel for the owner id stored in the button's Data, and ignores the
    /// hero's own id. The new panel is registered with OtherPlayerMgr under that id, and then a
    /// player-info query with argument 1 is sent.
    /// </summary>
    private void OnClickViewSelfOwner(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if(roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        
        //check if view exist, if exist, then close
        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, OtherPlayerMgr.Instance().roleComparePrefab);
        if (obj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, obj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        //request info
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }

    /// <summary>
    /// Same as OnSelfOwnerPlayerInfoRecved but writes the target's owner fields.
    /// </summary>
    private void OnOtherOwnerPlayerInfoRecved(SPlayerBaseInfo info, object obj)
    {
        if (null == spriteLink)
        {
            return;
        }
        SpriteText spriteText;
        spriteText = spriteLink.GetSpriteText("playerOwner");
        LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.stInfo.szName));
        spriteText = spriteLink.GetSpriteText("playerOwnerLevel");
        spriteText.Text = string.Empty + info.stInfo.wLevel;

        PackedSprite mercenaryIcon = spriteLink.GetPackedSprite("playerOwnerIcon");
        mercenaryIcon.PlayAnim(0);
        mercenaryIcon.PauseAnim();
        mercenaryIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        MaterialLoadedDelegate thumbnailMaterialLoadedDelegate = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), thumbnailMaterialLoadedDelegate, mercenaryIcon);
    }

    /// <summary>
    /// Same flow as OnClickViewSelfOwner, driven by the target's owner icon button.
    /// </summary>
    private void OnClickViewOtherOwner(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        if(roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        
        //check if view exist, if exist, then close
        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, OtherPlayerMgr.Instance().roleComparePrefab);
        if (obj != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, obj);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        //request info
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGQueryPlayerInfoReq(roleId, 1), builder.GetPacket());
    }

    /// <summary>
    /// Opens the mercenary list for the target. It copies the first byMercenaryCount ids from
    /// dwMercenaryInfo into an ArrayList; for example, a count of 2 with [7, 9, 0] passes [7, 9].
    /// </summary>
    private void OnPlayerMercsViewClick(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On somebody mercs view click, roleId: " + roleId);
        
        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, 
          Resources.Load(Consts.UIPrefabPath + Consts.UI_39OtherMercs) as GameObject);
        if (obj != null)
        {
            SomebodyMercenaryContainer mercsContainer = obj.GetComponent<SomebodyMercenaryContainer>();
            mercsContainer.RoleId = roleId;
            ArrayList mercsArray = new ArrayList();            
            for(int i = 0; i < m_Info.byMercenaryCount; ++i)
            {                
                mercsArray.Add(m_Info.dwMercenaryInfo[i]);
            }
            mercsContainer.Mercs = mercsArray;
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
    }

    /// <summary>
    /// Opens the same list view for the hero. It fills the list from the keys of Hero.Mercenaries,
    /// in that collection's enumeration order.
    /// </summary>
    private void OnSelfMercsViewClick(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On somebody mercs view click, roleId: " + roleId);
        
        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, 
          Resources.Load(Consts.UIPrefabPath + Consts.UI_39OtherMercs) as GameObject);
        if (obj != null)
        {
            SomebodyMercenaryContainer mercsContainer = obj.GetComponent<SomebodyMercenaryContainer>();
            mercsContainer.RoleId = roleId;
            ArrayList mercsArray = new ArrayList();            
            foreach(uint mercId in Hero.Instance().Mercenaries.Keys)
            {       
                mercsArray.Add(mercId);
            }
            mercsContainer.Mercs = mercsArray;
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
    }

    /// <summary>
    /// Opens a guild panel from the button, registers it with OtherGuildPanelMgr under the guild
    /// id, and fills it from GuildBaseInfoMgr.GetGuildInfo for that id.
    /// </summary>
    private void OnClickViewSelfGuild(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint guildId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On thumbnail click, guildId: " + guildId);

        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, 
          Resources.Load(Consts.UIPrefabPath + Consts.UI_28ViewGuild) as GameObject);
        if (obj != null)
        {
            OtherGuildPanel otherGuildPanel = obj.GetComponent<OtherGuildPanel>();
            OtherGuildPanelMgr.Instance().AddOtherPanel(guildId, obj);
            otherGuildPanel.SetInfo(GuildBaseInfoMgr.Instance().GetGuildInfo(guildId));
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
    }

    private void OnClickViewOtherGuild(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;

        //lookup procedure
        uint guildId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On thumbnail click, guildId: " + guildId);

        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, 
          Resources.Load(Consts.UIPrefabPath + Consts.UI_28ViewGuild) as GameObject);
        if (obj != null)
        {
            OtherGuildPanel otherGuildPanel = obj.GetComponent<OtherGuildPanel>();
            OtherGuildPanelMgr.Instance().AddOtherPanel(guildId, obj);
            otherGuildPanel.SetInfo(GuildBaseInfoMgr.Instance().GetGuildInfo(guildId));
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }
    }

    /// <summary>
    /// Sends a fight request against RoleId with argument 1. The button stays enabled only while
    /// the cooldown check passes.
    /// </summary>
    private void OnBattleClick()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGFightReq(RoleId, 1), builder.GetPacket());
    }

    /// <summary>
    /// Sends a hire request for RoleId with no confirmation step.
    /// </summary>
    private void OnHireClick()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGMercenaryHireReq(RoleId), builder.GetPacket());
    }

    /// <summary>
    /// Asks for confirmation first; only the OK path, OnClickFireOK, sends the fire request.
    /// </summary>
    private void OnFireClick()
    {
        ModuleDialogManager.OnClickOKDelegate OKDelegate = OnClickFireOK;

        ModuleDialogManager.Instance().ShowModuleDialog("static.fireProm", "static.fireTipInfo",
            ENModuleDialogType.ModuleDlg_Both, OKDelegate);
	}

    public void OnClickFireOK()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGMercenaryFireReq(RoleId), builder.GetPacket());
    }
    
    /// <summary>
    /// Follow and unfollow send the same follow-op request with operation 1 and 2. Unfollow sends
    /// only after the confirmation dialog's OK.
    /// </summary>
    private void OnFollowClick()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGFollowOpReq(RoleId, 1), builder.GetPacket());
    }

    private void OnUnfollowClick()
    {
        ModuleDialogManager.OnClickOKDelegate OKDelegate = OnClickUnfollowOk;

        ModuleDialogManager.Instance().ShowModuleDialog("static.unfollowTip", "static.unfollowTipInfo",
            ENModuleDialogType.ModuleDlg_Both, OKDelegate);
	}

    private void OnClickUnfollowOk()
    {
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGFollowOpReq(RoleId, 2), builder.GetPacket());
    }

    /// <summary>
    /// Opens the private chat panel for RoleId and registers it with PrivateChatManager. It does
    /// nothing when PushShowObj returns null.
    /// </summary>
    private void OnChatClick(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;
        GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_22ChatUI) as GameObject;

        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, prefab);
        if (null == obj)
        {
            return;
        }
        
        PrivateChatPanel script = obj.GetComponent<PrivateChatPanel>();
        script.RoleId = RoleId;
        PrivateChatManager.Instance().AddPrivatePanel(RoleId, obj);
    }

    /// <summary>
    /// Deletes one id from the cached mercenary list by shifting later entries down one slot, then
    /// lowers the count and calls Refresh. Example: count 3 with [4, 8, 6, 0] and id 8 to remove;
    /// index 1 matches and takes 6, index 2 takes 0, and the count becomes 2, leaving [4, 6]. An id
    /// that is not found changes nothing, but Refresh still runs.
    /// </summary>
    public void RemoveMerc(uint roleId)
    {
        int i = 0;
        bool bFind = false;

        // The loop stops at the smaller of the count and the array length, so a count larger than
        // the array still stays in range.
        for (i = 0; i < m_Info.byMercenaryCount && i < m_Info.dwMercenaryInfo.Length; ++i)
        {
            if (roleId == m_Info.dwMercenaryInfo[i])
            {
                bFind = true;
            }
            // Once the match is found, each later slot within the count copies its right
            // neighbour. The array's last slot has no neighbour and keeps its value.
            if (bFind && i + 1 < m_Info.dwMercenaryInfo.Length)
            {
                m_Info.dwMercenaryInfo[i] = m_Info.dwMercenaryInfo[i+1];
            }
        }

        // The count drops by one only, even if the id appeared more than once.
        if(bFind)
        {
            --m_Info.byMercenaryCount;
        }
        
        Refresh();
    }

    /// <summary>
    /// Opens the gift panel and passes it RoleId. It does nothing when PushShowObj returns null.
    /// </summary>
    private void OnGiftClick(IUIObject sender)
    {
        UIButton thumbButton = sender as UIButton;
        GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_46Give) as GameObject;

        GameObject obj = MoveManager.Instance().PushShowObj(thumbButton, prefab);
        if (null == obj)
        {
            return;
        }
        GiftPanel script = obj.GetComponent<GiftPanel>();
        script.RoleId = RoleId;
    }

    /// <summary>
    /// Re-renders the values that change after actions: the hero's win, loss, price, bonuses and
    /// mercenaries, both mercenary buttons, the hero's owner, the target's gold, the follow and
    /// hire buttons, the wanted counter and the two marks. It does nothing before SetInfo has
    /// cached spriteLink.
    /// </summary>
    public void Refresh()
    {
        if (spriteLink == null)
        {
            return;
        }
        // win
        SpriteText spriteText;
        spriteText = spriteLink.GetSpriteText("selfWin");
        spriteText.Text = string.Empty + Hero.Instance().m_Info.dwWins;
        // lose
        spriteText = spriteLink.GetSpriteText("selfLose");
        spriteText.Text = string.Empty + Hero.Instance().m_Info.dwFails;

        // set hired price
        spriteText = spriteLink.GetSpriteText("selfValue");
        spriteText.Text = string.Empty + Hero.Instance().m_Info.qwHirePrice;
        // set attack bonus
        spriteText = spriteLink.GetSpriteText("selfAttackBonus");
        spriteText.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP) * ConfigInstance.Instance().GetConsts.MersBonus);
        // set defence bonus
        spriteText = spriteLink.GetSpriteText("selfDefenceBonus");
        spriteText.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP) * ConfigInstance.Instance().GetConsts.MersBonus);

        // set mercenaries number
        spriteText = spriteLink.GetSpriteText("selfMercenaries");
        spriteText.Text = string.Empty + Hero.Instance().Mercenaries.Count;

        UIButton mySelfMercsViewBtn = spriteLink.GetButton("selfMercsBtn");
        if(Hero.Instance().Mercenaries.Count == 0)
        {
            mySelfMercsViewBtn.controlIsEnabled = false;
        }
        else
        {
            // Re-enabled explicitly, because an earlier pass may have disabled the button when the
            // count was zero.
            mySelfMercsViewBtn.controlIsEnabled = true;
            EZValueChangedDelegate mercsViewDelegate = OnSelfMercsViewClick;
            mySelfMercsViewBtn.SetValueChangedDelegate(mercsViewDelegate);
            mySelfMercsViewBtn.Data = Hero.Instance().m_Info.dwRoleId;
        }

        // set mercenaries number
        spriteText = spriteLink.GetSpriteText("playerMercenaries");
        spriteText.Text = string.Empty + m_Info.byMercenaryCount;

        UIButton mercsViewBtn = spriteLink.GetButton("playerMercsBtn");
        if(m_Info.byMercenaryCount == 0)
        {
            mercsViewBtn.controlIsEnabled = false;
        }
        else
        {
            mercsViewBtn.controlIsEnabled = true;
            EZValueChangedDelegate mercsViewDelegate = OnPlayerMercsViewClick;
            mercsViewBtn.SetValueChangedDelegate(mercsViewDelegate);
            mercsViewBtn.Data = RoleId;
        }

        if(Hero.Instance().m_Prop.dwMasterId != Consts.INVALID_ROLEID)
        {
            //my mercenary
            PlayerBaseInfoRecvDelegate playerInfoCallback = OnSelfOwnerPlayerInfoRecved;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Hero.Instance().m_Prop.dwMasterId, playerInfoCallback, null);

            UIButton ownerIconBtn = spriteLink.GetButton("selfOwnerIconBtn");
            EZValueChangedDelegate clickDelegate = OnClickViewSelfOwner;
            ownerIconBtn.SetValueChangedDelegate(clickDelegate);
            ownerIconBtn.Data = Hero.Instance().m_Prop.dwMasterId;
        }
        else
        {
            SpriteText mercenaryName = spriteLink.GetSpriteText("selfOwner");
            LanguageManager.Instance().SetSpriteText(mercenaryName, "");
            mercenaryName = spriteLink.GetSpriteText("selfOwnerLevel");
            mercenaryName.Text = "";

            PackedSprite mercenaryIcon = spriteLink.GetPackedSprite("selfOwnerIcon");
            mercenaryIcon.PlayAnim(0);
            mercenaryIcon.PauseAnim();
            mercenaryIcon.SetCurFrame(Consts.INVALID_ROLE_AVATAR);
        }

        spriteText = spriteLink.GetSpriteText("playerShowGold");
        spriteText.Text = string.Empty + m_Info.qwGold;
        
        //follow and hire
        UIButton followBtn = spriteLink.GetButton("followBtn");
        followBtn.scriptWithMethodToInvoke = this;
        spriteText = spriteLink.GetSpriteText("followBtnText");
        if (Hero.Instance().IsFollowingPlayer(RoleId))
        {
            followBtn.methodToInvoke = "OnUnfollowClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.unfollow");
        }
        else
        {
            followBtn.methodToInvoke = "OnFollowClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.follow");
        }
        
        UIButton hireBtn = spriteLink.GetButton("hireBtn");
        hireBtn.scriptWithMethodToInvoke = this;
        spriteText = spriteLink.GetSpriteText("hireBtnText");            
        // When the hero holds this target as a mercenary, m_Info.dwMasterId is overwritten with
        // the hero's role id. The target's owner fields and owner button then reload and show the
        // hero.
        if(Hero.Instance().HasThisMercenary(RoleId))
        {
            hireBtn.methodToInvoke = "OnFireClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.drop");

            m_Info.dwMasterId = Hero.Instance().RoleId;
            //my mercenary
            PlayerBaseInfoRecvDelegate playerInfoCallback = OnOtherOwnerPlayerInfoRecved;
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(m_Info.dwMasterId, playerInfoCallback, null);

            UIButton ownerIconBtn = spriteLink.GetButton("playerOwnerIconBtn");
            EZValueChangedDelegate clickDelegate = OnClickViewOtherOwner;
            ownerIconBtn.SetValueChangedDelegate(clickDelegate);
            ownerIconBtn.Data = m_Info.dwMasterId;
        }
        else
        {
            hireBtn.methodToInvoke = "OnHireClick";
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.hire");
        }

        //list
        UIScrollList list = spriteLink.GetScroll("scrollList");
        list.UpdateCamera();

        //wanted times
        if (wantedTimes)
        {
            wantedTimes.Text = string.Empty + Hero.Instance().m_Prop.byDailyIssueWantedCount + "/" + ConfigInstance.Instance().GetConsts.MaxWantedNum;
        }

        if(wantedMark != null)
        {
            if (Hero.Instance().IsWanted(RoleId))
            {
                wantedMark.transform.localScale = Vector3.one;
            }
            else
            {
                wantedMark.transform.localScale = Vector3.zero;
            }
        }

        if (arenaMark != null)
        {
            if (Hero.Instance().IsArena(RoleId))
            {
                arenaMark.transform.localScale = Vector3.one;
            }
            else
            {
                arenaMark.transform.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// State for the wanted panel: the panel instance, its counter label, and the target name that
    /// is kept for the prop panel's title.
    /// </summary>
    GameObject wantedObj = null;
    SpriteText wantedTimes = null;
    string wantedName = "";

    /// <summary>
    /// Builds the wanted panel; while wantedObj is set, further clicks are ignored. It shows
    /// today's issued count against MaxWantedNum, requests the target's base info to fill in the
    /// rest, and shows the panel as a modal whose close button calls OnWantedCloseClick.
    /// </summary>
    private void OnWantedClick()
    {
        if (wantedObj)
        {
            return;
        }

        if (wantedObj == null)
        {
            wantedObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_08Wanted)) as GameObject;
        }

        SpriteLink spriteLink = wantedObj.GetComponent<SpriteLink>();
        wantedTimes = spriteLink.GetSpriteText("wantedTimes");
        wantedTimes.Text = string.Empty + Hero.Instance().m_Prop.byDailyIssueWantedCount + "/" 
            + ConfigInstance.Instance().GetConsts.MaxWantedNum;

        PlayerBaseInfoRecvDelegate playerInfoCallback = OnWantedPlayerBaseInfoRecved;
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(RoleId, playerInfoCallback, null);

         UIButton closeBtn = spriteLink.GetButton("closeBtn");
         ModuleDialogManager.OnClickCancelDelegate cancelDelegate = OnWantedCloseClick;
         ModuleDialogManager.Instance().ShowCustomModuleDialog(wantedObj, closeBtn, cancelDelegate);
    }

    /// <summary>
    /// Fills the wanted panel once the target's info arrives, and returns if the panel has been
    /// closed in the meantime. The minimum price comes from the exp template for the target's level
    /// and falls back to 1 when there is no template.
    /// </summary>
    private void OnWantedPlayerBaseInfoRecved(SPlayerBaseInfo info, object data)
    {
        if (null == wantedObj)
        {
            return;
        }

        SpriteLink spriteLink = wantedObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("name");

        // Kept in a field because OnLackofWantedTimes uses it later in the prop panel's title.
        wantedName = Utility.BytesToString(info.stInfo.szName);

        LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.stInfo.szName));

        PackedSprite otherIcon = spriteLink.GetPackedSprite("headIcon");
        // The head icon is switched on only while it is being configured, then set back to its
        // previous state.
        bool bActiveFlag = otherIcon.gameObject.active;
        if (!bActiveFlag)
        {
            otherIcon.gameObject.SetActiveRecursively(true);
        }
        otherIcon.PlayAnim(0);
        otherIcon.PauseAnim();
        otherIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
        MaterialLoadedDelegate materialLoadedDelegate = OnHeadIconLoaded;
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), materialLoadedDelegate, otherIcon);
        if (!bActiveFlag)
        {
            otherIcon.gameObject.SetActiveRecursively(false);
        }

        spriteText = spriteLink.GetSpriteText("level");
        spriteText.Text = string.Empty + info.stInfo.wLevel;

        spriteText = spriteLink.GetSpriteText("guildName");
        if (info.stInfo.dwGuildId == 0 || info.stInfo.dwGuildId == Consts.INVALID_GUILDID)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(spriteText, "static.noGuild");
        }
        else
        {
			
            GuildBaseInfoRecvDelegate guildInfoCallback = OnWantGuildBaseInfoRecv;
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(info.stInfo.dwGuildId, info.stInfo.dwRoleId, guildInfoCallback, null); 
        }

        uint basePrice = 1;
        SExpTemplate expCfg = ConfigInstance.Instance().GetExpById(m_Info.wLevel);
        if(expCfg != null)
        {
            basePrice = expCfg.dwWantedPrice;
        }

        wantedGoldText = spriteLink.GetSpriteText("wantedPrice");
        wantedGoldText.Text = string.Empty + basePrice;

        // slide bar
        UIButton ok = spriteLink.GetButton("okBtn");
        GoldTipText = spriteLink.GetSpriteText("tip");
        // If the hero's gold is below the minimum price, the OK button is hidden and a tip is
        // shown. Otherwise wantedGold starts at the minimum, so pressing OK without moving the
        // slider offers that amount.
        if (Hero.Instance().Gold < basePrice)
        {
            ok.gameObject.SetActiveRecursively(false);
            LanguageManager.Instance().SetSpriteTextWithStringId(GoldTipText, "static.goldNotEnough");
        }
        else
        {
             ok.gameObject.SetActiveRecursively(true);
             ok.scriptWithMethodToInvoke = this;
             ok.methodToInvoke = "OnWantedPanelOKClick";
             GoldTipText.Text = "";
             wantedGold = basePrice;
             UISlider slider = spriteLink.GetSlider("goldSlideBar");
             EZValueChangedDelegate delegateSliderValueChange = OnWantedSliderValueChange;
             slider.SetValueChangedDelegate(delegateSliderValueChange);
        }
    }

    /// <summary>
    /// Writes the target's guild name into the wanted panel, and returns if the panel has already
    /// closed.
    /// </summary>
    public void OnWantGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        if (null == wantedObj)
        {
            return;
        }

        SpriteLink spriteLink = wantedObj.GetComponent<SpriteLink>();
        SpriteText spriteText = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(spriteText, Utility.BytesToString(info.szName));
    }

    /// <summary>
    /// Amount sent with either wanted request. It is set to the minimum price when the panel fills
    /// and updated by the slider.
    /// </summary>
    private ulong wantedGold = 0;
    SpriteText wantedGoldText = null;
    SpriteText GoldTipText = null;

    /// <summary>
    /// Maps the slider position 0..1 linearly from the minimum price up to the hero's gold, then
    /// rounds. Example: minimum 100, gold 1000, slider 0.5 gives 0.5 × 900 + 100 = 550; the two
    /// ends give 100 and 1000. The minimum is recomputed from the same exp template the panel used.
    /// </summary>
    private void OnWantedSliderValueChange(IUIObject sender)
    {
        UISlider slider = sender as UISlider;

        uint basePrice = 1;
        SExpTemplate expCfg = ConfigInstance.Instance().GetExpById(m_Info.wLevel);
        if(expCfg != null)
        {
            basePrice = expCfg.dwWantedPrice;
        }

        wantedGold = (ulong)System.Math.Round(slider.Value * (Hero.Instance().Gold - basePrice) + basePrice);
        if (wantedGoldText)
        {
            wantedGoldText.Text = string.Empty + wantedGold;
        }
    }

    /// <summary>
    /// Closes the panel and clears wantedObj so the next click builds a new one, then sends the
    /// wanted request with type 0 and the chosen amount.
    /// </summary>
    private void OnWantedPanelOKClick()
    {
        if (wantedObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
            wantedObj = null;
        }
        
       
        byte wantType = 0;

        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGIssueWantedReq(RoleId, wantedGold, wantType), builder.GetPacket());
    }

    /// <summary>
    /// The prop panel instance, and the last code passed to WantErrorCode, which picks the prop
    /// panel's tip text.
    /// </summary>
    GameObject wantedByProp = null;
    private uint wantedType = 0;

    /// <summary>
    /// Builds the panel that offers issuing a wanted with an item, and returns while one already
    /// exists. Codes 904 and 903 pick different tip strings. The title is formatted with wantedName
    /// from the last filled wanted panel.
    /// </summary>
    private void OnLackofWantedTimes()
    {
        if (wantedByProp)
        {
            return;
        }

        wantedByProp = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_68Wanted)) as GameObject;
        SpriteLink spriteLink = wantedByProp.GetComponent<SpriteLink>();

        SpriteText tipInfo = spriteLink.GetSpriteText("tipInfo");
        if (wantedType == 904)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(tipInfo, "static.wantedTooMuch");
        }
        else if (wantedType == 903)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(tipInfo, "static.beWantedTooMuch");
        }

        SpriteText titleText = spriteLink.GetSpriteText("title");
        string[] argv ={wantedName};
        LanguageManager.Instance().SetSpriteTextWithStringId(titleText, "static.wantByProp", argv);
 
        uint itemId = Consts.WANTED_ITEMID;
        SItemTemplate item = ConfigInstance.Instance().GetItemTemplate(itemId);
        SpriteText itemName = spriteLink.GetSpriteText("itemName");
        LanguageManager.Instance().SetSpriteTextWithStringId(itemName, item.strName);

        PackedSprite itemPackedSprite = spriteLink.GetPackedSprite("itemIcon");
        itemPackedSprite.PlayAnim(0);
        itemPackedSprite.PauseAnim();
        // strIcon holds a 1-based frame number, so "5" shows frame 4. A value that is not a number
        // makes int.Parse throw.
        itemPackedSprite.SetCurFrame(int.Parse(item.strIcon) - 1);


        uint binded = Hero.Instance().GetItemBindedAmountByID(itemId);
        uint unbinded = Hero.Instance().GetItemUnbindedAmountByID(itemId);
        SpriteText nowNum = spriteLink.GetSpriteText("ownNum");
        nowNum.Text = string.Empty + (binded + unbinded);

        UIButton useBtn = spriteLink.GetButton("useBtn");
        UIButton buyBtn = spriteLink.GetButton("buyBtn");
        rechargeBtn = spriteLink.GetButton("rechargeBtn");
        SpriteText notEnoughTip = spriteLink.GetSpriteText("notEnough");
        notEnoughTip.gameObject.SetActiveRecursively(false);
        // If the hero owns at least one of the item, bound or unbound, only the use button shows,
        // at 1.2 scale, with the item id as Data. Otherwise use and buy are hidden and a tip
        // explains why. The recharge button appears only when HPPerGem is greater than the hero's
        // Money.
        if (binded + unbinded > 0)
        {
            rechargeBtn.gameObject.transform.localScale = Vector3.zero;
            buyBtn.gameObject.transform.localScale = Vector3.zero;
            useBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            EZValueChangedDelegate deleOnUseEnoughPack = OnClickWantedByProp;
            useBtn.Data = itemId;
            useBtn.SetValueChangedDelegate(deleOnUseEnoughPack);
        }
        else
        {
            useBtn.gameObject.transform.localScale = Vector3.zero;
            buyBtn.gameObject.transform.localScale = Vector3.zero;
            if (ConfigInstance.Instance().GetConsts.HPPerGem > Hero.Instance().Money)
            {
                rechargeBtn.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
                rechargeBtn.scriptWithMethodToInvoke = this;
                rechargeBtn.methodToInvoke = "OnClickRechargeBtn";
                notEnoughTip.gameObject.SetActiveRecursively(true);
                LanguageManager.Instance().SetSpriteTextWithStringId(notEnoughTip, "static.noEnough");
            }
            else
            {
                notEnoughTip.gameObject.SetActiveRecursively(true);
                LanguageManager.Instance().SetSpriteTextWithStringId(notEnoughTip, "static.withoutProp");
                rechargeBtn.gameObject.transform.localScale = Vector3.zero;
            }
        }

        UIButton exitBtn = spriteLink.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(wantedByProp, exitBtn, null);
    }

    /// <summary>
    /// Closes the dialog and sends the wanted request with type 1, reusing wantedGold from the
    /// wanted panel.
    /// </summary>
    public void OnClickWantedByProp(IUIObject sender)
    {
        ModuleDialogManager.Instance().CloseDialog();
        byte wantType = 1;
        PacketBuilder builder = new PacketBuilder();
        GMNetManager.Instance().SendData(builder.CGIssueWantedReq(RoleId, wantedGold, wantType), builder.GetPacket());
    }

    /// <summary>
    /// Closes the prop dialog if one was built, opens the store from rechargeBtn, and sets the
    /// store's RadioButtonTab defaultSelect to 1.
    /// </summary>
    public void OnClickRechargeBtn()
    {
        if(wantedByProp)
        {
            ModuleDialogManager.Instance().CloseDialog();
        }
        
        GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        GameObject obj = MoveManager.Instance().PushShowObj(rechargeBtn, prefab);
        if (null == obj)
        {
            return;
        }
        RadioButtonTab tab = obj.GetComponentInChildren<RadioButtonTab>();
        tab.defaultSelect = 1;
    }
	
	/// <summary>
	/// Stores the code for OnLackofWantedTimes. Code 902 shows the shared error dialog. Codes 903
	/// and 904 open the prop panel at once when no dialog is showing; otherwise it opens after the
	/// current dialog closes, through its close delegate. Other codes only update wantedType.
	/// </summary>
	public void WantErrorCode(uint errorCode)
	{
        wantedType = errorCode;
		if (errorCode == 902)
		{
            ErrorDialogManager.Instance().ShowErrorDialog(errorCode, null);
		}
        else if (errorCode == 904 || errorCode == 903)
        {
            ModuleDialogManager.OnDialogCloseDelegate closeDelegate = OnLackofWantedTimes;
            if (ModuleDialogManager.Instance().NowDialog == null) OnLackofWantedTimes(); else
            ModuleDialogManager.Instance().SetCloseDialogDelegate( closeDelegate);
		}
	}

    /// <summary>
    /// On code 0, spawns the wanted effect. It also spawns a second effect at z -850 when
    /// LanguageManager's ResourceLoad finds it. Other codes produce nothing visible.
    /// </summary>
    public void OnRecvWantedConfirm(uint errorCode)
    {   
        if(errorCode == 0)
        {
            GameObject effect = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_03Wanted)) as GameObject;
            UnityEngine.Object obj = LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_11Wanted);
            if (obj != null)
            {
                GameObject effect2 = Instantiate(obj) as GameObject;
                effect2.transform.localPosition = new Vector3(0, 0, -850.0f);
            }
        }

        if (wantedObj == null)
         {
             return;
         }
    }

    /// <summary>
    /// Closes the wanted modal and clears wantedObj, so the next wanted click builds a fresh panel.
    /// </summary>
    private void OnWantedCloseClick()
    {
        if (wantedObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
            wantedObj = null;
        }
    }
}
