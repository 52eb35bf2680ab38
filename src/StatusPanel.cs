/*
 * Fills a character status panel from the Hero singleton's info and property records and keeps it
 * up to date. Start looks up the panel's labels, sprites and buttons by name through the attached
 * SpriteLink and writes their values once. It also wires the buttons by method name and makes two
 * callback-based requests: one for the owner's player info when dwMasterId is valid, and one for
 * guild info when the hero has a guild. Their callbacks fill the owner section, the guild section
 * and the attack and defence totals later. Refresh repeats most of Start using the cached fields,
 * so Start must have run first, and a static field lets other code reach the latest panel.
 */
using System;
using UnityEngine;

public class StatusPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened panel and never cleared here. After that panel is
    /// destroyed, the field still holds it, but Unity's overloaded == reports it as null.
    /// </summary>
    private static StatusPanel instance;

    /// <summary>
    /// Resolved in Start, and every later lookup goes through it. The owner callback returns early
    /// when it compares equal to null, which under Unity's == also covers a destroyed component.
    /// </summary>
    private SpriteLink spriteLink;

    /// <summary>
    /// Labels cached by Start so Refresh can rewrite them without looking them up again. Refresh
    /// treats a null HPText as the sign that Start has not run or the panel is gone.
    /// </summary>
    private SpriteText UID;
    private SpriteText HPText;
    private SpriteText EPText;
    private SpriteText SPText;
    private SpriteText forceText;
    private SpriteText mercenaryText;
    private SpriteText pointText;
    private SpriteText APText;
    private SpriteText DPText;

    /// <summary>
    /// Totals after skill and guild scaling plus the mercenary bonus. They are written by the
    /// no-guild branch of Start, by OnGuildBaseInfoRecv or by ShowTotalsWithoutGuildBonus, and each
    /// write first checks the label with Unity's bool conversion.
    /// </summary>
    private SpriteText allAPText;
    private SpriteText allDPText;

    private UIScrollList scrollList;

    /// <summary>
    /// The guild labels among these are looked up again on every Refresh, not only in Start.
    /// </summary>
    private SpriteText nickName;
    private SpriteText guildName;
    private SpriteText post;
    private SpriteText contribution;
    private SpriteText guildAttackBonus;
    private SpriteText guildDefenceBonus;
    private SpriteText hirePrice;
    private SpriteText skillName1;
    private SpriteText skillNum1;
    private SpriteText skillName2;
    private SpriteText skillNum2;
    private SpriteText honor;
    private SpriteText todayHonor;
    private SpriteText critical;
    private SpriteText dodge;

    private UIButton setPointBtn;

    /// <summary>
    /// The single help popup. While it exists, further help clicks do nothing.
    /// </summary>
    private GameObject helpObj;

    /// <summary>
    /// Returns null until some panel has run Awake.
    /// </summary>
    public static StatusPanel Instance()
    {
        return instance;
    }

    void Awake()
    {
        if (null != instance)
        {
            instance = null;
        }
        instance = this;
        transform.localPosition = new Vector3(0, 0, 20f);
    }

    void Start()
    {
        // Everything below depends on this component; if it is missing, the first lookup throws
        // NullReferenceException.
        spriteLink = gameObject.GetComponent<SpriteLink>();

        UID = spriteLink.GetSpriteText("uId");
        // Prefixing string.Empty turns the number into text by concatenation, the pattern used for
        // every numeric label here.
        UID.Text = string.Empty + Hero.Instance().m_Info.dwRoleId;
        
        HPText = spriteLink.GetSpriteText("HP");
        HPText.Text = string.Empty + Hero.Instance().HPMax;

        EPText = spriteLink.GetSpriteText("EP");
        EPText.Text = string.Empty + Hero.Instance().EPMax;

        SPText = spriteLink.GetSpriteText("SP");
        SPText.Text = string.Empty + Hero.Instance().SPMax;

        forceText = spriteLink.GetSpriteText("force");
        forceText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;

        mercenaryText = spriteLink.GetSpriteText("mercenaries");
        // Shows hired count over hire cap; for example, 3 mercenaries with wMaxHireCnt 5 read
        // "3/5".
        mercenaryText.Text = string.Empty + Hero.Instance().Mercenaries.Count + "/" + Hero.Instance().m_Prop.wMaxHireCnt;

        pointText = spriteLink.GetSpriteText("points");
        pointText.Text = string.Empty + Hero.Instance().m_Prop.dwPoints;

        APText = spriteLink.GetSpriteText("AP");
        // Raw attack of prop plus equip without any skill or guild scaling; dwPropAP 100 and
        // dwEquipAP 50 show 150. The scaled figure goes to allAPText.
        APText.Text = string.Empty + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);

        DPText = spriteLink.GetSpriteText("DP");
        DPText.Text = string.Empty + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);

        nickName = spriteLink.GetSpriteText("name");
        LanguageManager.Instance().SetSpriteText(nickName, Hero.Instance().Name);

        SpriteText profession = spriteLink.GetSpriteText("profession");
        // The string-id table is indexed from zero, so byRace 1 reads entry 0. A byRace of 0 would
        // give index -1.
        LanguageManager.Instance().SetSpriteTextWithStringId(profession, Consts.ProfessionStr[Hero.Instance().m_Info.byRace - 1]);

        PackedSprite genderIcon = spriteLink.GetPackedSprite("genderIcon");
        // Playing animation 0, pausing it and setting the frame shows one fixed frame, here chosen
        // by byGender. The owner icon and role cartoon use the same sequence.
        genderIcon.PlayAnim(0);
        genderIcon.PauseAnim();
        genderIcon.SetCurFrame(Hero.Instance().m_Info.byGender);

        profession = spriteLink.GetSpriteText("skillAttackBonus");
        // A zero rate shows a bare "0", while any other value gets a percent sign, so 15 shows
        // "15%". The same rule applies to every skill and guild rate on the panel.
        if (Hero.Instance().m_Prop.wSkillAPRate == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAPRate + "%";
        }

        profession = spriteLink.GetSpriteText("skillDefenceBonus");
        if (Hero.Instance().m_Prop.wSkillDPRate == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillDPRate + "%";
        }

        profession = spriteLink.GetSpriteText("win");
        profession.Text = string.Empty + Hero.Instance().m_Info.dwWins;

        profession = spriteLink.GetSpriteText("lose");
        profession.Text = string.Empty + Hero.Instance().m_Info.dwFails;

        profession = spriteLink.GetSpriteText("bank");
        profession.Text = string.Empty + Hero.Instance().m_Prop.qwDeposit;

        profession = spriteLink.GetSpriteText("ignoreAttack");
        if (Hero.Instance().m_Prop.wSkillAntiAP == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAntiAP + "%";
        }

        profession = spriteLink.GetSpriteText("ignoreDefence");
        if (Hero.Instance().m_Prop.wSkillAntiDP == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAntiDP + "%";
        }
        // With a valid master id, the owner labels are filled later by OnOwnerPlayerInfoRecved.
        // The owner button also stores the id so a click can open that player's panel.
        if (Hero.Instance().m_Prop.dwMasterId != Consts.INVALID_ROLEID)
        {
            PlayerBaseInfoRecvDelegate recvDelegate = new PlayerBaseInfoRecvDelegate(OnOwnerPlayerInfoRecved);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Hero.Instance().m_Prop.dwMasterId, recvDelegate);

            UIButton button = spriteLink.GetButton("ownerBtn");
            EZValueChangedDelegate viewDelegate = new EZValueChangedDelegate(OnClickViewOwner);
            button.SetValueChangedDelegate(viewDelegate);
            // Read back and unboxed as uint in OnClickViewOwner.
            button.Data = Hero.Instance().m_Prop.dwMasterId;
        }
        else
        {
            // No owner: both owner labels are blanked and the icon shows the INVALID_ROLE_AVATAR
            // frame. The owner button gets no handler in this branch.
            profession = spriteLink.GetSpriteText("myOwner");
            LanguageManager.Instance().SetSpriteText(profession, string.Empty);
            profession = spriteLink.GetSpriteText("ownerLV");
            profession.Text = string.Empty;
            PackedSprite icon = spriteLink.GetPackedSprite("ownerIcon");
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame(Consts.INVALID_ROLE_AVATAR);
        }

        hirePrice = spriteLink.GetSpriteText("value");
        hirePrice.Text = string.Empty + Hero.Instance().m_Info.qwHirePrice;

        profession = spriteLink.GetSpriteText("attackBonusFromOther");
        profession.Text = string.Empty + Hero.Instance().m_Prop.dwMercenaryAP;
        profession = spriteLink.GetSpriteText("defenceBonusFromOther");
        profession.Text = string.Empty + Hero.Instance().m_Prop.dwMercenaryDP;

        profession = spriteLink.GetSpriteText("attackBonusToOther");
        // The uint cast truncates toward zero. For example, equip 100 plus prop 55 with MersBonus
        // 0.1 gives 15.5 and shows 15.
        profession.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwEquipAP + Hero.Instance().m_Info.dwPropAP) * ConfigInstance.Instance().GetConsts.MersBonus);
        profession = spriteLink.GetSpriteText("defenceBonusToOther");
        profession.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwEquipDP + Hero.Instance().m_Info.dwPropDP) * ConfigInstance.Instance().GetConsts.MersBonus);

        // Name and post are cleared before the guild branch, so no earlier text remains while the
        // guild request is outstanding.
        guildName = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildName, string.Empty);
        post = spriteLink.GetSpriteText("post");
        LanguageManager.Instance().SetSpriteText(post, string.Empty);
        contribution = spriteLink.GetSpriteText("contribution");
        guildAttackBonus = spriteLink.GetSpriteText("guildAttackBonus");
        guildDefenceBonus = spriteLink.GetSpriteText("guildDefenceBonus");

        allAPText = spriteLink.GetSpriteText("allAP");
        allDPText = spriteLink.GetSpriteText("allDP");

        critical = spriteLink.GetSpriteText("critical");
        dodge = spriteLink.GetSpriteText("dodge");

        // Both zero and uint.MaxValue count as no guild, here and in Refresh.
        if (Hero.Instance().GuildId <= 0 || Hero.Instance().GuildId >= uint.MaxValue)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
            LanguageManager.Instance().SetSpriteTextWithStringId(post, "static.noPost");
            contribution.Text = "0";
            guildAttackBonus.Text = "0";
            guildDefenceBonus.Text = "0";

            // Example: propAP 150 and wSkillAPRate 20 give bonusRate 1.2, so part is 180; adding
            // dwMercenaryAP 30 shows 210. Math.Round on decimal rounds midpoints to even, so 35 ×
            // 1.1 = 38.5 becomes 38.
            if (allAPText)
            {
                uint propAP = Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP;
                // The integer rate is divided by 100.0 in double arithmetic and then converted to
                // decimal before the multiplication.
                decimal bonusRate = Convert.ToDecimal(1 + Hero.Instance().m_Prop.wSkillAPRate / 100.0);
                uint mercenaryAP = Hero.Instance().m_Prop.dwMercenaryAP;
                decimal part = Math.Round((decimal)propAP * bonusRate);
                allAPText.Text = string.Empty + (part + mercenaryAP);
            }

            if (allDPText)
            {
                uint propDP = Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP;
                decimal bonusRate = Convert.ToDecimal(1 + Hero.Instance().m_Prop.wSkillDPRate / 100.0);
                uint mercenaryDP = Hero.Instance().m_Prop.dwMercenaryDP;
                decimal part = Math.Round((decimal)propDP * bonusRate);
                allDPText.Text = string.Empty + (part + mercenaryDP);
            }
        }
        else
        {
            // Until the callback arrives, the totals, critical and dodge keep whatever text the
            // prefab gave them.
            GuildBaseInfoRecvDelegate recvDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId, recvDelegate);
        }

        PackedSprite roleCartoon = spriteLink.GetPackedSprite("roleCartoon");
        roleCartoon.PlayAnim(0);
        roleCartoon.PauseAnim();
        // Frame chosen from gender and race together.
        roleCartoon.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));


        scrollList = spriteLink.GetScroll("scrollList");

        setPointBtn = spriteLink.GetButton("serPoint");
        // The button calls this method by its name string, so renaming OnSetPointClick breaks the
        // link without a compile error. The same holds for OnChangeHeadClick and OnClickHelp.
        setPointBtn.scriptWithMethodToInvoke = this;
        setPointBtn.methodToInvoke = "OnSetPointClick";

        if (Hero.Instance().m_Prop.dwPoints > 0)
        {
            // The button flashes while unspent points remain. Refresh attaches or detaches the
            // effect as the count changes.
            AnimAttacher.Instance().AttachAnim(setPointBtn.gameObject, Consts.EffectPrefabPath + Consts.Effect_05BtnFlash);
        }

        UIButton iconbutton = spriteLink.GetButton("icon");
        iconbutton.scriptWithMethodToInvoke = this;
        iconbutton.methodToInvoke = "OnChangeHeadClick";

        iconbutton = spriteLink.GetButton("closeBtn");
        // The close button is handed to MoveManager, which handles closing the panel.
        MoveManager.Instance().AddCloseBtn(iconbutton);

        skillName1 = spriteLink.GetSpriteText("skillName1");
        skillNum1 = spriteLink.GetSpriteText("skillNum1");
        skillName2 = spriteLink.GetSpriteText("skillName2");
        skillNum2 = spriteLink.GetSpriteText("skillNum2");

    
        // Each race value 1, 2 and 3 sets its own pair of skill names and values. Any other race
        // value leaves all four skill labels as the prefab had them.
        if (Hero.Instance().m_Info.byRace == 1)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(skillName1, "static.upTake");
            if (Hero.Instance().m_Prop.wSkillAbsorb == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillAbsorb + "%";
            }

            LanguageManager.Instance().SetSpriteTextWithStringId(skillName2, "static.suckBlood");
            if (Hero.Instance().m_Prop.wSkillHemophagia == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillHemophagia + "%";
            }
        }
        if (Hero.Instance().m_Info.byRace == 2)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(skillName1, "static.doubleHit");
            if (Hero.Instance().m_Prop.wSkillContinue == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillContinue + "%";
            }

            LanguageManager.Instance().SetSpriteTextWithStringId(skillName2, "static.miti");
            if (Hero.Instance().m_Prop.wSkillDamageAvoid == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillDamageAvoid + "%";
            }
        }
        if (Hero.Instance().m_Info.byRace == 3)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(skillName1, "static.hurt");  
            if (Hero.Instance().m_Prop.wSkillFeedback == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillFeedback + "%";
            }

            LanguageManager.Instance().SetSpriteTextWithStringId(skillName2, "static.life");
            if (Hero.Instance().m_Prop.wSkillEnthusiasm == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillEnthusiasm + "%";
            }
        }

        honor = spriteLink.GetSpriteText("honor");
        honor.Text = string.Empty + Hero.Instance().m_Prop.dwGlory;

        // The daily cap comes from config, and the isCreteOwner flag selects the alternate cap.
        int maxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonor;
        if (Hero.Instance().isCreteOwner)
        {
            maxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonorCreteOwner;
        }
        todayHonor = spriteLink.GetSpriteText("todayHonor");
        // Today's honor over the cap; for example, 30 earned with a cap of 100 reads "30/100".
        todayHonor.Text = string.Empty + Hero.Instance().m_Prop.dwDailyGlory + "/" + maxHonor;

        // Scrolls the list to its first item, passing 0.5 as the scroll time.
        scrollList.ScrollToItem(0, 0.5f);

        UIButton descBtn = spriteLink.GetButton("statusHelp");
        descBtn.scriptWithMethodToInvoke = this;
        descBtn.methodToInvoke = "OnClickHelp";
    }

    public void OnClickHelp()
    {
        // At most one popup exists at a time. Once it is destroyed, Unity's null check lets the
        // next click create a new one.
        if (helpObj)
        {
            return;
        }
        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            // Placed at world z -920, not relative to the panel.
            helpObj.transform.position = new Vector3(0, 0, -920f);
        }
        SpriteLink sl = helpObj.GetComponent<SpriteLink>();
        SpriteText intro = sl.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.status.helpInfo");
    }

    /// <summary>
    /// Guild callback used by both Start and Refresh. It writes the name, post and contribution,
    /// then either applies the guild bonuses or falls back to skill-only totals.
    /// </summary>
    void OnGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        // Returns if the panel's labels were never bound or have been destroyed before the reply
        // arrives.
        if (null == guildName || null == post)
        {
            return;
        }
        // Titles 0 to 2 are the only indexes used into GuildPositionStringId. A higher value is
        // logged and leaves the guild labels blank.
        if (info.bySelfTitle > 2)
        {
            Debug.LogError("Error occurred, guild position: " + info.bySelfTitle);
            return;
        }

        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
        LanguageManager.Instance().SetSpriteTextWithStringId(post, Consts.GuildPositionStringId[info.bySelfTitle]);
        if (contribution)
        {
            contribution.Text = string.Empty + info.dwSelfContribution;
        }

        // Guild bonuses count only when the guild's activity reaches MIN_ACTIVITY. Below that, the
        // panel shows the same values as having no guild.
        if (info.dwActivity >= Consts.MIN_ACTIVITY)
        {
            if (critical)
            {
                // Critical and dodge always carry a percent sign, even at zero, unlike the guild
                // rates below.
                critical.Text = string.Empty + info.wCritical + "%";
            }
            if (dodge)
            {
                dodge.Text = string.Empty + info.wMiss + "%";
            }
            if (guildAttackBonus)
            {
                if (info.wAPRate == 0)
                {
                    guildAttackBonus.Text = "0";
                }
                else
                {
                    guildAttackBonus.Text = string.Empty + info.wAPRate + "%";
                }
            }
            if (guildDefenceBonus)
            {
                if (info.wDPRate == 0)
                {
                    guildDefenceBonus.Text = "0";
                }
                else
                {
                    guildDefenceBonus.Text = string.Empty + info.wDPRate + "%";
                }
            }
            
            if (allAPText)
            {
                uint propAP = Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP;
                // The guild rate is added to the skill rate before scaling. With skill 20 and
                // guild 10, bonusRate is 1.3, so propAP 150 gives 195, and mercenary 30 brings the
                // total to 225.
                decimal bonusRate = Convert.ToDecimal(1 + (Hero.Instance().m_Prop.wSkillAPRate + info.wAPRate) / 100.0);
                uint mercenaryAP = Hero.Instance().m_Prop.dwMercenaryAP;
                decimal part = Math.Round((decimal)propAP * bonusRate);
                allAPText.Text = string.Empty + (part + mercenaryAP);
            }

            if (allDPText)
            {
                uint propDP = Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP;
                decimal bonusRate = Convert.ToDecimal(1 + (Hero.Instance().m_Prop.wSkillDPRate + info.wDPRate) / 100.0);
                uint mercenaryDP = Hero.Instance().m_Prop.dwMercenaryDP;
                decimal part = Math.Round((decimal)propDP * bonusRate);
                allDPText.Text = string.Empty + (part + mercenaryDP);
            }
        }
        else
        {
            // Activity below the threshold resets the bonus labels and recomputes the totals
            // without the guild rate.
            ShowTotalsWithoutGuildBonus();
        }
    }

    /// <summary>
    /// No guild bonus: critical, dodge and the guild rates show zero, and the totals are scaled by
    /// the skill rates alone.
    /// </summary>
    void ShowTotalsWithoutGuildBonus()
    {
        // Critical and dodge reset to "0%", while the guild rates reset to a bare "0", matching
        // how each is shown when set.
        if (critical)
        {
            critical.Text = "0%";
        }
        if (dodge)
        {
            dodge.Text = "0%";
        }
        if (guildAttackBonus)
        {
            guildAttackBonus.Text = "0";
        }
        if (guildDefenceBonus)
        {
            guildDefenceBonus.Text = "0";
        }

        // Same arithmetic as the guild path with the guild rate left out. For example, propAP 150
        // with skill rate 20 and mercenary 30 gives 210.
        if (allAPText)
        {
            uint propAP = Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP;
            decimal bonusRate = Convert.ToDecimal(1 + Hero.Instance().m_Prop.wSkillAPRate / 100.0);
            uint mercenaryAP = Hero.Instance().m_Prop.dwMercenaryAP;
            decimal part = Math.Round((decimal)propAP * bonusRate);
            allAPText.Text = string.Empty + (part + mercenaryAP);
        }

        if (allDPText)
        {
            uint propDP = Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP;
            decimal bonusRate = Convert.ToDecimal(1 + Hero.Instance().m_Prop.wSkillDPRate / 100.0);
            uint mercenaryDP = Hero.Instance().m_Prop.dwMercenaryDP;
            decimal part = Math.Round((decimal)propDP * bonusRate);
            allDPText.Text = string.Empty + (part + mercenaryDP);
        }
    }

    /// <summary>
    /// Writes the guild name, post, contribution and both guild rates without the null, title-range
    /// or activity checks of OnGuildBaseInfoRecv. It leaves critical, dodge and the totals
    /// unchanged, and it needs the guild fields already bound by Start.
    /// </summary>
    void OnSelfGuildBaseInfoRecv(SGuildDisplayInfo info, object data)
    {
        LanguageManager.Instance().SetSpriteText(guildName, Utility.BytesToString(info.szName));
        LanguageManager.Instance().SetSpriteTextWithStringId(post, Consts.GuildPositionStringId[info.bySelfTitle]);
        contribution.Text = string.Empty + info.dwSelfContribution;
        if (info.wAPRate == 0)
        {
            guildAttackBonus.Text = "0";
        }
        else
        {
            guildAttackBonus.Text = string.Empty + info.wAPRate + "%";
        }
        if (info.wDPRate == 0)
        {
            guildDefenceBonus.Text = "0";
        }
        else
        {
            guildDefenceBonus.Text = string.Empty + info.wDPRate + "%";
        }
    }

    /// <summary>
    /// Closes every panel managed by MoveManager.
    /// </summary>
    void OnBackCityClick()
    {
        MoveManager.Instance().CloseAll();
    }

    /// <summary>
    /// Fills the owner's name, level and avatar when that player's base info arrives, then requests
    /// the owner's custom head image.
    /// </summary>
    void OnOwnerPlayerInfoRecved(SPlayerBaseInfo info, object obj)
    {
        if (spriteLink == null)
        {
            return;
        }
        SpriteText text = spriteLink.GetSpriteText("myOwner");
        LanguageManager.Instance().SetSpriteText(text, Utility.BytesToString(info.stInfo.szName));
        text = spriteLink.GetSpriteText("ownerLV");
        text.Text = string.Empty + info.stInfo.wLevel;
        PackedSprite icon = spriteLink.GetPackedSprite("ownerIcon");
        // The icon's active state is saved and the icon switched on for the animation and material
        // calls, then restored to what it was before.
        bool bActive = icon.gameObject.active;
        if (!bActive)
        {
            icon.gameObject.SetActiveRecursively(true);
        }
        icon.PlayAnim(0);
        icon.PauseAnim();
        // Shows the default avatar for the owner's gender and race until the custom image loads.
        icon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

        MaterialLoadedDelegate sl = new MaterialLoadedDelegate(OnHeadIconLoaded);
        // The icon is passed as the state object, and OnHeadIconLoaded receives it back to know
        // which sprite gets the material.
        ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), sl, icon);
        if (!bActive)
        {
            icon.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Applies a loaded head material to the sprite passed as state. A null state, or one that is
    /// not a PackedSprite, is ignored.
    /// </summary>
    void OnHeadIconLoaded(Material material, object obj)
    {
        if (null == obj)
        {
            return;
        }

        PackedSprite headIcon = obj as PackedSprite;
        if (null != headIcon)
        {
            headIcon.SetMaterial(material);
            // UVs span the whole texture, so the full image shows, not a frame from the sprite's
            // atlas.
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
        }
    }

    /// <summary>
    /// Rewrites the panel from the Hero's current data and makes the owner and guild requests
    /// again. The skill names and the role and gender frames set in Start are not rewritten.
    /// </summary>
    public void Refresh()
    {
        // HPText is the guard for the whole method: until Start has bound it, or once the panel is
        // destroyed, Refresh does nothing.
        if (HPText)
        {
            HPText.Text = string.Empty + Hero.Instance().HPMax;
        }
        else
        {
            return;
        }

        LanguageManager.Instance().SetSpriteText(nickName, Hero.Instance().Name);

        EPText.Text = string.Empty + Hero.Instance().EPMax;
        SPText.Text = string.Empty + Hero.Instance().SPMax;
        forceText.Text = string.Empty + Hero.Instance().m_Prop.dwForce;
        mercenaryText.Text = string.Empty + Hero.Instance().Mercenaries.Count + "/" + Hero.Instance().m_Prop.wMaxHireCnt;
        pointText.Text = string.Empty + Hero.Instance().m_Prop.dwPoints;
        // Unlike Start, this also removes the flash once the points reach zero.
        if (Hero.Instance().m_Prop.dwPoints > 0)
        {
            AnimAttacher.Instance().AttachAnim(setPointBtn.gameObject, Consts.EffectPrefabPath + Consts.Effect_05BtnFlash);
        }
        else
        {
            AnimAttacher.Instance().DetachAnim(setPointBtn.gameObject);
        }
        APText.Text = string.Empty + (Hero.Instance().m_Info.dwPropAP + Hero.Instance().m_Info.dwEquipAP);
        DPText.Text = string.Empty + (Hero.Instance().m_Info.dwPropDP + Hero.Instance().m_Info.dwEquipDP);
        hirePrice.Text = string.Empty + Hero.Instance().m_Info.qwHirePrice;
        // The owner info is requested again on every refresh, and the button's data is reset to
        // the current master id.
        if (Hero.Instance().m_Prop.dwMasterId != Consts.INVALID_ROLEID)
        {
            PlayerBaseInfoRecvDelegate recvDelegate = new PlayerBaseInfoRecvDelegate(OnOwnerPlayerInfoRecved);
            OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Hero.Instance().m_Prop.dwMasterId, recvDelegate);

            UIButton button = spriteLink.GetButton("ownerBtn");
            EZValueChangedDelegate viewDelegate = new EZValueChangedDelegate(OnClickViewOwner);
            button.SetValueChangedDelegate(viewDelegate);
            button.Data = Hero.Instance().m_Prop.dwMasterId;
        }
        else
        {
            SpriteText text = spriteLink.GetSpriteText("myOwner");
            LanguageManager.Instance().SetSpriteText(text, string.Empty);
            text = spriteLink.GetSpriteText("ownerLV");
            text.Text = string.Empty;
            PackedSprite icon = spriteLink.GetPackedSprite("ownerIcon");
            icon.PlayAnim(0);
            icon.PauseAnim();
            icon.SetCurFrame(Consts.INVALID_ROLE_AVATAR);
        }

        SpriteText profession = spriteLink.GetSpriteText("skillAttackBonus");
        if (Hero.Instance().m_Prop.wSkillAPRate == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAPRate + "%";
        }
        
        profession = spriteLink.GetSpriteText("skillDefenceBonus");
        if (Hero.Instance().m_Prop.wSkillDPRate == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillDPRate + "%";
        }
        
        profession = spriteLink.GetSpriteText("win");
        profession.Text = string.Empty + Hero.Instance().m_Info.dwWins;
        
        profession = spriteLink.GetSpriteText("lose");
        profession.Text = string.Empty + Hero.Instance().m_Info.dwFails;
        
        profession = spriteLink.GetSpriteText("bank");
        profession.Text = string.Empty + Hero.Instance().m_Prop.qwDeposit;
        
        profession = spriteLink.GetSpriteText("ignoreAttack");
        if (Hero.Instance().m_Prop.wSkillAntiAP == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAntiAP + "%";
        }
        
        profession = spriteLink.GetSpriteText("ignoreDefence");
        if (Hero.Instance().m_Prop.wSkillAntiDP == 0)
        {
            profession.Text = "0";
        }
        else
        {
            profession.Text = string.Empty + Hero.Instance().m_Prop.wSkillAntiDP + "%";
        }
        
        profession = spriteLink.GetSpriteText("attackBonusFromOther");
        profession.Text = string.Empty + Hero.Instance().m_Prop.dwMercenaryAP;
        profession = spriteLink.GetSpriteText("defenceBonusFromOther");
        profession.Text = string.Empty + Hero.Instance().m_Prop.dwMercenaryDP;

        profession = spriteLink.GetSpriteText("attackBonusToOther");
        profession.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwEquipAP + Hero.Instance().m_Info.dwPropAP) * ConfigInstance.Instance().GetConsts.MersBonus);

        profession = spriteLink.GetSpriteText("defenceBonusToOther");
        profession.Text = string.Empty + (uint)((Hero.Instance().m_Info.dwEquipDP + Hero.Instance().m_Info.dwPropDP) * ConfigInstance.Instance().GetConsts.MersBonus);

        // The guild labels are looked up again and cleared, so nothing shown earlier remains while
        // the new guild reply is pending.
        guildName = spriteLink.GetSpriteText("guildName");
        LanguageManager.Instance().SetSpriteText(guildName, string.Empty);
        post = spriteLink.GetSpriteText("post");
        LanguageManager.Instance().SetSpriteText(post, string.Empty);
        contribution = spriteLink.GetSpriteText("contribution");
        guildAttackBonus = spriteLink.GetSpriteText("guildAttackBonus");
        guildDefenceBonus = spriteLink.GetSpriteText("guildDefenceBonus");

        // Without a guild the totals are recomputed here with skill-only scaling and critical and
        // dodge are reset. With a guild they wait for OnGuildBaseInfoRecv.
        if (Hero.Instance().GuildId <= 0 || Hero.Instance().GuildId >= uint.MaxValue)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(guildName, "static.noGuild");
            LanguageManager.Instance().SetSpriteTextWithStringId(post, "static.noPost");
            contribution.Text = "0";
            ShowTotalsWithoutGuildBonus();
        }
        else
        {
            GuildBaseInfoRecvDelegate recvDelegate = new GuildBaseInfoRecvDelegate(OnGuildBaseInfoRecv);
            GuildBaseInfoMgr.Instance().GetGuildBaseInfo(Hero.Instance().GuildId, Hero.Instance().RoleId, recvDelegate);
        }

        // Only the numbers are rewritten here; the skill names set in Start stay as they are.
        // Races other than 1 to 3 change nothing.
        if (Hero.Instance().m_Info.byRace == 2)
        {
            if (Hero.Instance().m_Prop.wSkillContinue == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillContinue + "%";
            }
            if (Hero.Instance().m_Prop.wSkillDamageAvoid == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillDamageAvoid + "%";
            }
        }
        if (Hero.Instance().m_Info.byRace == 1)
        {
            if (Hero.Instance().m_Prop.wSkillAbsorb == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillAbsorb + "%";
            }
            if (Hero.Instance().m_Prop.wSkillHemophagia == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillHemophagia + "%";
            }
        }
        if (Hero.Instance().m_Info.byRace == 3)
        {
            if (Hero.Instance().m_Prop.wSkillFeedback == 0)
            {
                skillNum1.Text = "0";
            }
            else
            {
                skillNum1.Text = string.Empty + Hero.Instance().m_Prop.wSkillFeedback + "%";
            }
            if (Hero.Instance().m_Prop.wSkillEnthusiasm == 0)
            {
                skillNum2.Text = "0";
            }
            else
            {
                skillNum2.Text = string.Empty + Hero.Instance().m_Prop.wSkillEnthusiasm + "%";
            }
        }

        // Uses the honor labels bound in Start; Refresh does not look them up again.
        honor.Text = string.Empty + Hero.Instance().m_Prop.dwGlory;

        int maxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonor;
        if (Hero.Instance().isCreteOwner)
        {
            maxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonorCreteOwner;
        }
        todayHonor.Text = string.Empty + Hero.Instance().m_Prop.dwDailyGlory + "/" + maxHonor;
        // Lets the scroll list update its camera after the text changes.
        scrollList.UpdateCamera();
    }

    /// <summary>
    /// Loads the point-setting prefab and shows it as a custom module dialog, with the prefab's own
    /// close button passed along for closing.
    /// </summary>
    void OnSetPointClick()
    {
        GameObject set = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_36SetPoint)) as GameObject;
        SpriteLink link = set.GetComponent<SpriteLink>();
        UIButton closeBtn = link.GetButton("closeBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(set, closeBtn);
    }

    void OnChangeHeadClick()
    {
        Hero.Instance().OnChangeHead();
    }

    /// <summary>
    /// Opens the comparison panel for the role id stored on the clicked button and asks the server
    /// for that player's info.
    /// </summary>
    void OnClickViewOwner(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        // Data holds a boxed uint from Start or Refresh, and it must unbox as exactly uint.
        uint roleId = (uint)((IEZDragDrop)sender).Data;
        Utility.DebugStr("On thumbnail click, roleId: " + roleId);

        // Clicking an entry with the hero's own role id does nothing.
        if (roleId == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }

        // PushShowObj shows the compare prefab from this button. When it returns null, an error is
        // logged and no request is sent.
        GameObject panel = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);

        if (panel != null)
        {
            // The panel is stored under roleId before the query below is sent for the same id.
            OtherPlayerMgr.Instance().AddOtherPanel(roleId, panel);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder pb = new PacketBuilder();
        // Builds the player-info query for roleId, with 1 as the second argument, and sends the
        // built packet.
        GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(roleId, 1), pb.GetPacket());
    }
}
