/*
 * Builds and drives the battle-result animation for several fight types. OnBattleResult picks a
 * result prefab from the fight type, the win flag and the attacker-miss flag, then fills names,
 * avatars, gold, experience, HP, loot and honor texts from the server acknowledgement, and caches
 * the iTween events it will play later. The "Monster_in" event then calls OnSwitchState, a small
 * state machine: it plays one skill round at a time, moves on when the longest effect of that
 * round finishes, then plays the win/lose and result animations. The fields anim, spriteLink,
 * fightProcessData, nowState and nowRound are shared across these callbacks, so OnBattleResult
 * must run before the first OnSwitchState. When the prefab's HitDestroyWhenAnimEnd component
 * reports the end, the caller's one-shot delegate set through SetAnimEndDel fires.
 */
using System.Collections;
using UnityEngine;

using QuadeNo;

public class BattleModule : MonoBehaviour
{
    /// <summary>
    /// Role ids at or above this value have their name bytes shown as literal text, while ids below
    /// it have their name passed to SetSpriteTextWithStringId and handled as a string id.
    /// </summary>
    const int PLAYER_MIN_ROLEID = 1000;		//玩家roleid从1000开始

    /// <summary>
    /// Number of last-hit reward slots filled in OnRecvAwardForLastHitWorldBoss, one for each of
    /// the dwLastHitItem1..3 field groups.
    /// </summary>
    const int MAX_COUNT = 3;

    /// <summary>
    /// Local z offset given to every skill effect object parented under anim in PlaySkillSequence.
    /// </summary>
    const float AnimZPos = -50F;

    /// <summary>
    /// Signature of the end-of-animation callback: the stored win flag and the object handed to
    /// SetAnimEndDel.
    /// </summary>
    public delegate void BattleModuleFightEndDelegate(bool isWin, object obj);
    /// <summary>
    /// Current step of the OnSwitchState state machine. OnBattleResult sets it to AnimState_Start,
    /// or to AnimState_Fighting when the attack missed.
    /// </summary>
    private EAnimState nowState;
    /// <summary>
    /// Set in Start, so Instance() returns null until some BattleModule has started. A later
    /// instance replaces an earlier one.
    /// </summary>
    private static BattleModule instance = null;

    //cache
    private SpriteText winText;
    private SpriteText hpText;
    private SpriteText goldText;
    private SpriteText expText;

    /// <summary>
    /// Procedure block from the current acknowledgement. PlaySkillSequence reads its rounds and
    /// critical flags, OnSwitchState reads its round count, and the honor text reads its glory
    /// value.
    /// </summary>
    private SFightProcedure fightProcessData;
    /// <summary>
    /// Hit reaction on the "self" side, played while the opponent's round runs. It is assigned only
    /// when the attack did not miss.
    /// </summary>
    private iTweenEvent selfAttackedAnim = null;
    /// <summary>
    /// Hit reaction on the "other" side, played while the hero's own round runs.
    /// </summary>
    private iTweenEvent otherAttackedAnim = null;

    /// <summary>
    /// win1, win2 and winPingPong are taken from the winning side, which is "self" when isWin is
    /// set and "other" otherwise. They are assigned only for non-miss results.
    /// </summary>
    private iTweenEvent win1 = null;
    private iTweenEvent win2 = null;
    private iTweenEvent winPingPong = null;
    /// <summary>
    /// The "win1" event on the "winLose" object. When it completes it calls OnSwitchState, which
    /// moves the state machine from FightEnd to the result animation.
    /// </summary>
    private iTweenEvent winLose1 = null;
    private iTweenEvent winLose2 = null;
    /// <summary>
    /// The "animEnd" event on the "result" object, played in the FightEnd step.
    /// </summary>
    private iTweenEvent resultAnim = null;
    private iTweenEvent alphaBgAnim = null;

    /// <summary>
    /// Index into fightProcessData.stSequence of the round being shown. It is reset to 0 in the
    /// Start step.
    /// </summary>
    private int nowRound;
    private SSkillSequence nowSeq;
    private bool isWin;

    /// <summary>
    /// Effect objects spawned for the current round. The list is cleared before each following
    /// round.
    /// </summary>
    private ArrayList nowAnimObjs = new ArrayList();

    /// <summary>
    /// One-shot callback and its argument. OnHitAnimEndDelegate clears both after calling, so each
    /// SetAnimEndDel gets at most one call.
    /// </summary>
    private BattleModuleFightEndDelegate animEndDel;
    private object data;

    /// <summary>
    /// The instantiated result prefab. Skill effects are parented under it, and CloseAnim or the
    /// unknown-fight-type branch destroys it.
    /// </summary>
    private GameObject anim;
    private SpriteLink spriteLink;

    /// <summary>
    /// World boss acknowledgement kept when that fight was the last hit, read later by
    /// WorldBossSwitchState.
    /// </summary>
    GC_WORLD_BOSS_FIGHT_ACK infoData;
    bool lastHitState = false;  //是否为BOSS最后一击

    /// <summary>
    /// Award panel for the last hit. While this object still exists, a second award call only
    /// refreshes inventory and builds no new panel.
    /// </summary>
    GameObject awardObj;
    public static BattleModule Instance()
    {
        return instance;
    }
    /// <summary>
    /// Registers this component as the shared instance when Unity starts it.
    /// </summary>
    void Start()
    {
        instance = this;
    }
    /// <summary>
    /// Stores the callback and argument used when the animation ends. A second call before the end
    /// replaces the first pair.
    /// </summary>
    public void SetAnimEndDel(BattleModuleFightEndDelegate del, object obj)
    {
        animEndDel = del;
        data = obj;
    }
    /// <summary>
    /// Passed to the prefab's HitDestroyWhenAnimEnd at the end of OnBattleResult. The null check
    /// together with the reset makes repeated end hits do nothing after the first one.
    /// </summary>
    void OnHitAnimEndDelegate()
    {
        if (animEndDel != null)
        {
            animEndDel(isWin, data);
            animEndDel = null;
            data = null;
        }
    }
    /// <summary>
    /// Entry point for showing a fight result. win is treated as a boolean byte. fightData is cast
    /// with "as" to the acknowledgement type matching fightType. goldChanged is used only by the
    /// Wanted and Arena branches. The method builds the prefab and wires callbacks; the animation
    /// itself starts when "Monster_in" completes.
    /// </summary>
    public void OnBattleResult(uint dwTargetId, byte win, object fightData, EN_FightType fightType, ulong goldChanged = 0)
    {
        // info stays null for gambling-monster and world-boss fights; those branches read names
        // and icons from the monster template found by dwTargetId.
        SPlayerBaseInfo info = null;
        if (fightType != EN_FightType.Fight_Gambling_Monster
            && fightType != EN_FightType.Fight_WorldBoss)
        {
            // 砸金蛋和打神兽不需要对手信息
            info = OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(dwTargetId);
            // If the opponent's base info is not cached, the method returns before creating any
            // prefab, and the end delegate is never called for this result.
            if (info == null)
            {
                return;
            }
        }

        // Any nonzero byte counts as a win; for example, 0 gives false and 1 or 2 gives true.
        isWin = (win == 0 ? false : true);
        bool IsMiss = false;
        // Reset before anything is built, so the first OnSwitchState from "Monster_in" starts at
        // round 0.
        nowState = EAnimState.AnimState_Start;

        if (!SystemConfig.Instance().IsAnimOn)
        {
        }
        switch (fightType)
        {
            // An unhandled fight type logs an error and destroys any previous prefab still held in
            // anim, then returns before spriteLink or callbacks are touched.
            default:
                Debug.LogError("What happened???");
                Destroy(anim);
                return;
            case EN_FightType.Fight_Normal:
                // Normal PvP fight: gold, experience and HP texts come straight from the
                // acknowledgement.
                GC_FIGHT_ACK normalFightData = fightData as GC_FIGHT_ACK;
                fightProcessData = normalFightData.stFightProcedure;

                // A nonzero attacker-miss byte selects the miss prefab and skips all reward and HP
                // texts below.
                IsMiss = (fightProcessData.byAttackerMiss == 0 ? false : true);

                if (IsMiss)
                {
                    // Miss is checked before win, so a missed attack always shows the miss prefab
                    // whatever the win byte says.
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_54Battle_Miss)) as GameObject;
                }
                else if (isWin)
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Battle_Win)) as GameObject;
                else
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Battle_Lose)) as GameObject;

                // This branch also zeroes x and y. Wanted, Arena and ExpSnatch keep the prefab's
                // own x and y and change only z to -1000.
                anim.transform.localPosition = new Vector3(0, 0.0f, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteName = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteName, Hero.Instance().Name);

                spriteName = spriteLink.GetSpriteText("otherName");
                // Players get their name as literal text, and lower ids get it as a string id; for
                // example, role id 1000 is literal and 999 is a string id.
                if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                {
                    LanguageManager.Instance().SetSpriteText(spriteName, Utility.BytesToString(info.stInfo.szName));
                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteName, Utility.BytesToString(info.stInfo.szName), null);
                }

                PackedSprite selfAvatar = spriteLink.GetPackedSprite("selfAvatar");
                // PlayAnim(0) followed by PauseAnim stops the sprite on its animation, and
                // SetCurFrame then picks the portrait frame from gender and race, so the avatar is
                // a frozen frame rather than a moving animation.
                selfAvatar.PlayAnim(0);
                selfAvatar.PauseAnim();
                selfAvatar.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite otherAvatar = spriteLink.GetPackedSprite("otherAvatar");
                otherAvatar.PlayAnim(0);
                otherAvatar.PauseAnim();
                otherAvatar.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

                // The empty miss branch leaves the prefab's default texts as they are.
                if (IsMiss)
                {
                }
                else if (fightData != null)
                {
                    // Player hp change
                    SpriteText spriteGold = spriteLink.GetSpriteText("gold");
                    SpriteText spriteExp = spriteLink.GetSpriteText("exp");
                    SpriteText spriteSelfHp = spriteLink.GetSpriteText("selfNameRes");
                    LanguageManager.Instance().SetSpriteText(spriteSelfHp, Hero.Instance().Name);
                    SpriteText spriteOtherHp = spriteLink.GetSpriteText("otherNameRes");
                    if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                    {
                        LanguageManager.Instance().SetSpriteText(spriteOtherHp, Utility.BytesToString(info.stInfo.szName));
                    }
                    else
                    {
                        LanguageManager.Instance().SetSpriteTextWithStringId(spriteOtherHp, Utility.BytesToString(info.stInfo.szName), null);
                    }

                    SpriteText spriteSelfHp1 = spriteLink.GetSpriteText("selfHPLost");
                    SpriteText spriteOtherHp1 = spriteLink.GetSpriteText("otherHPLost");
                    // Gold takes the sign of the outcome: with qwGold 120 a win shows "+120" and a
                    // loss shows "-120".
                    string valuePrefix = string.Empty;
                    if (win != 0)
                    {
                        valuePrefix = "+";
                    }
                    else
                    {
                        valuePrefix = "-";
                    }
                    // Zero gold shows "0" with no sign for either outcome.
                    if (normalFightData.qwGold == 0)
                    {
                        spriteGold.Text = "0";
                    }
                    else
                    {
                        spriteGold.Text = valuePrefix + (long)normalFightData.qwGold;
                    }
                    // Experience is always shown as a gain, for example dwExp 45 gives "+45".
                    if (normalFightData.dwExp == 0)
                    {
                        spriteExp.Text = "0";
                    }
                    else
                    {
                        spriteExp.Text = "+" + (int)normalFightData.dwExp;
                    }
                    // HP values above zero get an explicit "+", while zero or negative values
                    // print as they are, for example 30 gives "+30", -30 gives "-30" and 0 gives
                    // "0".
                    if (normalFightData.nAttackerHP > 0)
                    {
                        spriteSelfHp1.Text = "+" + normalFightData.nAttackerHP;
                    }
                    else
                    {
                        spriteSelfHp1.Text = string.Empty + normalFightData.nAttackerHP;
                    }
                    if (normalFightData.nAttackeeHP > 0)
                    {
                        spriteOtherHp1.Text = "+" + normalFightData.nAttackeeHP;
                    }
                    else
                    {
                        spriteOtherHp1.Text = string.Empty + normalFightData.nAttackeeHP;
                    }
                }
                break;
            // Wanted fight: the gold shown comes from the goldChanged argument, not from the
            // acknowledgement, and only a non-miss win fills any reward text.
            case EN_FightType.Fight_Wanted:
                GC_KILL_WANTED_ACK stWantedFightData = fightData as GC_KILL_WANTED_ACK;
                this.fightProcessData = stWantedFightData.stFightProcedure;

                IsMiss = (fightProcessData.byAttackerMiss == 0 ? false : true);

                if (IsMiss)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_54Battle_Miss)) as GameObject;
                }
                else if (win != 0)
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Wanted_Win)) as GameObject;
                else
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Wanted_Lose)) as GameObject;

                // Only z changes here, which keeps the prefab's authored x and y.
                anim.transform.localPosition = new Vector3(anim.transform.localPosition.x, anim.transform.localPosition.y, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteName1 = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteName1, Hero.Instance().Name);
                spriteName1 = spriteLink.GetSpriteText("otherName");
                if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                {
                    LanguageManager.Instance().SetSpriteText(spriteName1, Utility.BytesToString(info.stInfo.szName));
                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteName1, Utility.BytesToString(info.stInfo.szName), null);
                }

                PackedSprite selfAvatar1 = spriteLink.GetPackedSprite("selfAvatar");
                selfAvatar1.PlayAnim(0);
                selfAvatar1.PauseAnim();
                selfAvatar1.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite otherAvatar1 = spriteLink.GetPackedSprite("otherAvatar");
                otherAvatar1.PlayAnim(0);
                otherAvatar1.PauseAnim();
                otherAvatar1.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

                if (IsMiss)
                {
                }
                else if (win != 0)
                {
                    SpriteText spriteGold = spriteLink.GetSpriteText("gold");
                    string valuePrefix = "+";
                    // A win with goldChanged 0 shows "0", and a win with 500 shows "+500".
                    if (goldChanged == 0)
                    {
                        spriteGold.Text = "0";
                    }
                    else
                    {
                        spriteGold.Text = valuePrefix + goldChanged;
                    }

                    // The "headIcon" sprite is enabled if needed and first frozen on the race and
                    // gender portrait frame. Its material is then requested by the target's image
                    // name, and OnHeadIconLoaded replaces the frame with the loaded texture once
                    // it arrives.
                    PackedSprite itemIcon = spriteLink.GetPackedSprite("headIcon");
                    if (!itemIcon.gameObject.active)
                    {
                        itemIcon.gameObject.SetActiveRecursively(true);
                    }
                    itemIcon.PlayAnim(0);
                    itemIcon.PauseAnim();
                    itemIcon.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));
                    MaterialLoadedDelegate iconDel = OnHeadIconLoaded;
                    // itemIcon is passed as the callback state, and OnHeadIconLoaded casts it back
                    // to PackedSprite.
                    ImageManager.Instance().GetMaterial(Utility.BytesToString(info.stInfo.szImage), iconDel, itemIcon);
                    SpriteText infoText = spriteLink.GetSpriteText("info");
                    // The info line uses the "static.struckSuccess" string id.
                    LanguageManager.Instance().SetSpriteTextWithStringId(infoText, "static.struckSuccess", null);
                }
                else
                {
                }
                break;
            // Arena fight: prefabs come from the Arena entries, and on a non-miss win only the
            // gold text is set, again from goldChanged.
            case EN_FightType.Fight_Arena:
                GC_ARENA_CHALLENGE_ACK stArenaFightData = fightData as GC_ARENA_CHALLENGE_ACK;
                this.fightProcessData = stArenaFightData.stFightProcedure;

                IsMiss = (fightProcessData.byAttackerMiss == 0 ? false : true);

                if (IsMiss)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_54Battle_Miss)) as GameObject;
                }
                else if (win != 0)
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Arena_Win)) as GameObject;
                else
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Arena_Lose)) as GameObject;

                anim.transform.localPosition = new Vector3(anim.transform.localPosition.x, anim.transform.localPosition.y, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteName2 = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteName2, Hero.Instance().Name);
                spriteName2 = spriteLink.GetSpriteText("otherName");
                if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                {
                    LanguageManager.Instance().SetSpriteText(spriteName2, Utility.BytesToString(info.stInfo.szName));
                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteName2, Utility.BytesToString(info.stInfo.szName), null);
                }

                PackedSprite selfAvatar2 = spriteLink.GetPackedSprite("selfAvatar");
                selfAvatar2.PlayAnim(0);
                selfAvatar2.PauseAnim();
                selfAvatar2.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite otherAvatar2 = spriteLink.GetPackedSprite("otherAvatar");
                otherAvatar2.PlayAnim(0);
                otherAvatar2.PauseAnim();
                otherAvatar2.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

                if (IsMiss)
                {
                }
                else if (win != 0)
                {
                    SpriteText spriteGold = spriteLink.GetSpriteText("gold");
                    string valuePrefix = "+";
                    if (goldChanged == 0)
                    {
                        spriteGold.Text = "0";
                    }
                    else
                    {
                        spriteGold.Text = valuePrefix + goldChanged;
                    }
                }
                break;
            // Experience-snatch fight: it uses the normal battle prefabs but hides the
            // "moneyAnim", "exp" and "moneyNum" parts by scaling them to zero, then fills names
            // and HP changes.
            case EN_FightType.Fight_ExpSnatch:
                GC_SNATCH_PLACE_PK_ACK stPlaceFightData = fightData as GC_SNATCH_PLACE_PK_ACK;
                this.fightProcessData = stPlaceFightData.stFightProcedure;

                IsMiss = (fightProcessData.byAttackerMiss == 0 ? false : true);

                if (IsMiss)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_54Battle_Miss)) as GameObject;
                }
                else if (win != 0)
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Battle_Win)) as GameObject;
                else
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Battle_Lose)) as GameObject;

                anim.transform.localPosition = new Vector3(anim.transform.localPosition.x, anim.transform.localPosition.y, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteNameEx = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteNameEx, Hero.Instance().Name);
                spriteNameEx = spriteLink.GetSpriteText("otherName");
                if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                {
                    LanguageManager.Instance().SetSpriteText(spriteNameEx, Utility.BytesToString(info.stInfo.szName));
                }
                else
                {
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteNameEx, Utility.BytesToString(info.stInfo.szName), null);
                }

                PackedSprite selfAvatarEx = spriteLink.GetPackedSprite("selfAvatar");
                selfAvatarEx.PlayAnim(0);
                selfAvatarEx.PauseAnim();
                selfAvatarEx.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite otherAvatarEx = spriteLink.GetPackedSprite("otherAvatar");
                otherAvatarEx.PlayAnim(0);
                otherAvatarEx.PauseAnim();
                otherAvatarEx.SetCurFrame(Consts.GetRoleAvatar(info.stInfo.byGender, info.stInfo.byRace));

                if (IsMiss)
                {
                }
                else if (fightData != null)
                {
                    // Player hp change
                    Transform glod = spriteLink.GetTransform("moneyAnim");
                    glod.localScale = Vector3.zero;
                    Transform exp = spriteLink.GetTransform("exp");
                    exp.localScale = Vector3.zero;
                    Transform num = spriteLink.GetTransform("moneyNum");
                    num.localScale = Vector3.zero;

                    SpriteText spriteSelfHpEx = spriteLink.GetSpriteText("selfNameRes");
                    LanguageManager.Instance().SetSpriteText(spriteSelfHpEx, Hero.Instance().Name);
                    SpriteText spriteOtherHpEx = spriteLink.GetSpriteText("otherNameRes");
                    if (info.stInfo.dwRoleId >= PLAYER_MIN_ROLEID)
                    {
                        LanguageManager.Instance().SetSpriteText(spriteOtherHpEx, Utility.BytesToString(info.stInfo.szName));
                    }
                    else
                    {
                        LanguageManager.Instance().SetSpriteTextWithStringId(spriteOtherHpEx, Utility.BytesToString(info.stInfo.szName), null);
                    }

                    SpriteText spriteSelfHp2 = spriteLink.GetSpriteText("selfHPLost");
                    SpriteText spriteOtherHp2 = spriteLink.GetSpriteText("otherHPLost");
                    string valuePrefix = string.Empty;
                    if (win != 0)
                    {
                        valuePrefix = "+";
                    }
                    else
                    {
                        valuePrefix = "-";
                    }
                    // The HP texts follow the same sign rule as the normal fight: an explicit "+"
                    // for positive values and the raw number otherwise.
                    if (stPlaceFightData.nAttackerHP > 0)
                    {
                        spriteSelfHp2.Text = "+" + stPlaceFightData.nAttackerHP;
                    }
                    else
                    {
                        spriteSelfHp2.Text = string.Empty + stPlaceFightData.nAttackerHP;
                    }
                    if (stPlaceFightData.nAttackeeHP > 0)
                    {
                        spriteOtherHp2.Text = "+" + stPlaceFightData.nAttackeeHP;
                    }
                    else
                    {
                        spriteOtherHp2.Text = string.Empty + stPlaceFightData.nAttackeeHP;
                    }
                }
                else
                {
                    Debug.LogError("Normal fight, but not fight data.");
                }
                break;
            // Gambling-monster fight: there is no miss check here, so IsMiss stays false and the
            // skill rounds always play. The opponent is a monster template found by dwTargetId.
            case EN_FightType.Fight_Gambling_Monster:
                GC_GUMBLING_FIGHT_ACK stGamblingFightData = fightData as GC_GUMBLING_FIGHT_ACK;
                fightProcessData = stGamblingFightData.stFightProcedure;

                if (isWin)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_55SlotMachines_Battle_win)) as GameObject;
                }
                else
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_56SlotMachines_Battle_Lose)) as GameObject;
                }

                uint monsterActorID = dwTargetId;
                SMonsterTemplate monsterConfig = ConfigInstance.Instance().GetMonsterById(monsterActorID);

                anim.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteName3 = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteName3, Hero.Instance().Name);
                spriteName3 = spriteLink.GetSpriteText("otherName");
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteName3, monsterConfig.strName, null);

                PackedSprite selfAvatar3 = spriteLink.GetPackedSprite("selfAvatar");
                selfAvatar3.PlayAnim(0);
                selfAvatar3.PauseAnim();
                selfAvatar3.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite monsterAvatar = spriteLink.GetPackedSprite("monsterAvatar");
                PackedSprite bossAvatar = spriteLink.GetPackedSprite("bossAvatar");
                // Only one of the two monster portraits stays visible. The template decides boss
                // or regular, and the other portrait is hidden by zero scale. strIcon is used
                // directly as the frame index here, without the minus one applied to item icons.
                if (monsterConfig.isBoss)
                {
                    monsterAvatar.transform.localScale = Vector3.zero;
                    bossAvatar.PlayAnim(0);
                    bossAvatar.PauseAnim();
                    bossAvatar.SetCurFrame(int.Parse(monsterConfig.strIcon));
                }
                else
                {
                    bossAvatar.transform.localScale = Vector3.zero;
                    monsterAvatar.PlayAnim(0);
                    monsterAvatar.PauseAnim();
                    monsterAvatar.SetCurFrame(int.Parse(monsterConfig.strIcon));
                }

                if (fightData != null)
                {
                    // Exp change
                    SpriteText spriteExp = spriteLink.GetSpriteText("exp");

                    SpriteText spriteSelfHp = spriteLink.GetSpriteText("selfNameRes");
                    LanguageManager.Instance().SetSpriteText(spriteSelfHp, Hero.Instance().Name);

                    SpriteText spriteOtherHp = spriteLink.GetSpriteText("otherNameRes");
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteOtherHp, monsterConfig.strName, null);

                    SpriteText spriteSelfHp1 = spriteLink.GetSpriteText("selfHPLost");
                    SpriteText spriteOtherHp1 = spriteLink.GetSpriteText("otherHPLost");
                    string valuePrefix = string.Empty;
                    if (win != 0)
                    {
                        valuePrefix = "+";
                    }
                    else
                    {
                        valuePrefix = "-";
                    }
                    // Experience uses dwExpGot: 0 shows "0", and any other value is shown with
                    // "+".
                    if (stGamblingFightData.dwExpGot == 0)
                    {
                        spriteExp.Text = "0";
                    }
                    else
                    {
                        spriteExp.Text = "+" + (int)stGamblingFightData.dwExpGot;
                    }
                    // nHP and nMonsterHP follow the "+" for positive, raw otherwise rule.
                    if (stGamblingFightData.nHP > 0)
                    {
                        spriteSelfHp1.Text = "+" + stGamblingFightData.nHP;
                    }
                    else
                    {
                        spriteSelfHp1.Text = string.Empty + stGamblingFightData.nHP;
                    }
                    if (stGamblingFightData.nMonsterHP > 0)
                    {
                        spriteOtherHp1.Text = "+" + stGamblingFightData.nMonsterHP;
                    }
                    else
                    {
                        spriteOtherHp1.Text = string.Empty + stGamblingFightData.nMonsterHP;
                    }
                }
                break;
            // World-boss fight. lastHitState is reset first so a last hit from an earlier fight
            // cannot trigger an award for this one.
            case EN_FightType.Fight_WorldBoss:
                lastHitState = false;
                GC_WORLD_BOSS_FIGHT_ACK stWorldBossFightData = fightData as GC_WORLD_BOSS_FIGHT_ACK;
                fightProcessData = stWorldBossFightData.stFightProcedure;

                if (isWin)
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_58Boss_Battle_win)) as GameObject;
                }
                else
                {
                    anim = Instantiate(Resources.Load(Consts.AnimPrefabPath + Consts.Anim_59Boss_Battle_Lose)) as GameObject;
                }

                uint bossActorID = dwTargetId;
                SMonsterTemplate bossConfig = ConfigInstance.Instance().GetMonsterById(bossActorID);

                anim.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);

                // 从目标找到各个蹦蹦
                spriteLink = anim.GetComponent<SpriteLink>();
                // Player/Monster name
                SpriteText spriteName4 = spriteLink.GetSpriteText("selfName");
                LanguageManager.Instance().SetSpriteText(spriteName4, Hero.Instance().Name);
                spriteName4 = spriteLink.GetSpriteText("otherName");
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteName4, bossConfig.strName, null);

                PackedSprite selfAvatar4 = spriteLink.GetPackedSprite("selfAvatar");
                selfAvatar4.PlayAnim(0);
                selfAvatar4.PauseAnim();
                selfAvatar4.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
                // Player/Monster avatar
                PackedSprite monsterAvatar1 = spriteLink.GetPackedSprite("monsterAvatar");
                PackedSprite bossAvatar1 = spriteLink.GetPackedSprite("bossAvatar");

                // Both portraits are hidden first, and then only the one chosen by isBoss is
                // restored to unit scale.
                monsterAvatar1.transform.localScale = Vector3.zero;
                bossAvatar1.transform.localScale = Vector3.zero;
                if (bossConfig.isBoss)
                {
                    bossAvatar1.transform.localScale = Vector3.one;
                    bossAvatar1.PlayAnim(0);
                    bossAvatar1.SetCurFrame(int.Parse(bossConfig.strIcon));
                    bossAvatar1.PauseAnim();
                }
                else
                {
                    monsterAvatar1.transform.localScale = Vector3.one;
                    monsterAvatar1.PlayAnim(0);
                    monsterAvatar1.PauseAnim();
                    monsterAvatar1.SetCurFrame(int.Parse(bossConfig.strIcon));
                }

                if (fightData != null)
                {
                    // Exp change
                    SpriteText spriteExp = spriteLink.GetSpriteText("exp");

                    SpriteText spriteSelfHp = spriteLink.GetSpriteText("selfNameRes");
                    LanguageManager.Instance().SetSpriteText(spriteSelfHp, Hero.Instance().Name);

                    SpriteText spriteOtherHp = spriteLink.GetSpriteText("otherNameRes");
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteOtherHp, bossConfig.strName, null);

                    SpriteText spriteSelfHp1 = spriteLink.GetSpriteText("selfHPLost");
                    SpriteText spriteOtherHp1 = spriteLink.GetSpriteText("otherHPLost");
                    string valuePrefix = string.Empty;
                    if (win != 0)
                    {
                        valuePrefix = "+";
                    }
                    else
                    {
                        valuePrefix = "-";
                    }
                    valuePrefix = "-";
                    if (stWorldBossFightData.dwExp == 0)
                    {
                        spriteExp.Text = "0";
                    }
                    else
                    {
                        spriteExp.Text = "+" + (int)stWorldBossFightData.dwExp;
                    }
                    // Damage values are shown as losses: dwSelfHurt 250 gives "-250", and 0 gives
                    // "0".
                    if (stWorldBossFightData.dwSelfHurt > 0)
                    {
                        spriteSelfHp1.Text = "-" + stWorldBossFightData.dwSelfHurt;
                    }
                    else
                    {
                        spriteSelfHp1.Text = string.Empty + stWorldBossFightData.dwSelfHurt;
                    }
                    if (stWorldBossFightData.dwBossHurt > 0)
                    {
                        spriteOtherHp1.Text = "-" + stWorldBossFightData.dwBossHurt;
                    }
                    else
                    {
                        spriteOtherHp1.Text = string.Empty + stWorldBossFightData.dwBossHurt;
                    }

                    // noEquip refers to the transform named "item", and item refers to "loot".
                    Transform item = spriteLink.GetTransform("loot");
                    Transform noItem = spriteLink.GetTransform("noLoot");
                    Transform equip = spriteLink.GetTransform("equip");
                    Transform noEquip = spriteLink.GetTransform("item");

                    SpriteText itemName = spriteLink.GetSpriteText("itemName");
                    SpriteText itemNum = spriteLink.GetSpriteText("itemNum");
                    SpriteText equipNum = spriteLink.GetSpriteText("equipNum");
                    PackedSprite itemIcon = spriteLink.GetPackedSprite("itemIcon");
                    PackedSprite equipIcon = spriteLink.GetPackedSprite("equipIcon");
                    PackedSprite equipRank = spriteLink.GetPackedSprite("equipRank");
                    // A drop exists when dwItemId differs from INVALID_ITEMID. The hero's bound
                    // and unbound counts for it are refreshed from this report before the loot is
                    // shown.
                    if (stWorldBossFightData.dwItemId != Consts.INVALID_ITEMID)
                    {
                        noItem.localScale = Vector3.zero;
                        item.localScale = Vector3.one;

                        //按照世界BOSS战报在这更新状态
                        Hero.Instance().RefreshItem(stWorldBossFightData.dwItemId, 
                                                    stWorldBossFightData.dwItemBindedCount, 
                                                    stWorldBossFightData.dwItemUnbindedCount);

                        // Equipment shows its icon and quality badge. Both use one-based config
                        // values turned into frame indices, for example strIcon "12" gives frame
                        // 11 and byQuality 3 gives rank frame 2.
                        if (Consts.IsEquip(stWorldBossFightData.dwItemId))
                        {
                            noEquip.localScale = Vector3.zero;
                            equip.localScale = Vector3.one;
                            SEquipTemplate equipConfig = ConfigInstance.Instance().GetEquipTemplate(stWorldBossFightData.dwItemId);
                            LanguageManager.Instance().SetSpriteTextWithStringId(itemName, equipConfig.strName, null);
                            equipNum.Text = string.Empty + stWorldBossFightData.dwItemCount;

                            equipIcon.PlayAnim(0);
                            equipIcon.PauseAnim();
                            equipIcon.SetCurFrame(int.Parse(equipConfig.strIcon) - 1);

                            equipRank.PlayAnim(0);
                            equipRank.PauseAnim();
                            equipRank.SetCurFrame(equipConfig.byQuality - 1);
                        }
                        else if (Consts.IsItem(stWorldBossFightData.dwItemId))
                        {
                            noEquip.localScale = Vector3.one;
                            equip.localScale = Vector3.zero;
                            SItemTemplate itemConfig = ConfigInstance.Instance().GetItemTemplate(stWorldBossFightData.dwItemId);
                            LanguageManager.Instance().SetSpriteTextWithStringId(itemName, itemConfig.strName, null);
                            itemNum.Text = string.Empty + stWorldBossFightData.dwItemCount;
                            itemIcon.PlayAnim(0);
                            itemIcon.PauseAnim();
                            itemIcon.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);
                        }
                    }
                    else
                    {
                        // With no drop, the "noLoot" part is shown instead.
                        noItem.localScale = Vector3.one;
                        item.localScale = Vector3.zero;
                    }
                }

                // A last hit stores the acknowledgement so the award can be built after the result
                // animation.
                if (stWorldBossFightData.dwLastHit == 1)
                {
                    lastHitState = true;
                    infoData = stWorldBossFightData;
                }
                Transform awing1 = spriteLink.GetTransform("winLose");
                // The "win2" event on "winLose" is hooked to WorldBossSwitchState. Its "win1"
                // event is hooked to OnSwitchState later by the FightEnd transition.
                iTweenEvent event2 = iTweenEvent.GetEvent(awing1.gameObject, "win2");
                event2.Values.Add("oncomplete", "WorldBossSwitchState");
                event2.Values.Add("oncompletetarget", gameObject);
                
                break;
        }
        // Common tail for every handled fight type. Completing "Monster_in" on the opponent side
        // sends the first OnSwitchState, so this wiring starts the whole sequence.
        Transform other = spriteLink.GetTransform("other");
        iTweenEvent anim1 = iTweenEvent.GetEvent(other.gameObject, "Monster_in");
        anim1.Values.Add("oncomplete", "OnSwitchState");
        anim1.Values.Add("oncompletetarget", gameObject);


        // A miss starts in the Fighting state, so the first callback skips the round-0 setup and
        // goes straight to the Fighting branch, which checks nowRound against the round count.
        if (IsMiss)
        {
            nowState = EAnimState.AnimState_Fighting;
        }
        else
        {
            // Prepare to play fight animation
            otherAttackedAnim = iTweenEvent.GetEvent(other.gameObject, "otherAttacked");

            Transform self = spriteLink.GetTransform("self");
            selfAttackedAnim = iTweenEvent.GetEvent(self.gameObject, "selfAttacked");

            // The winning side's celebration events are taken from "self" on a win and from
            // "other" on a loss.
            if (isWin)
            {
                win1 = iTweenEvent.GetEvent(self.gameObject, "win1");
                win2 = iTweenEvent.GetEvent(self.gameObject, "win2");
                winPingPong = iTweenEvent.GetEventInChildren(self.gameObject, "winPingPong");
            }
            else
            {
                win1 = iTweenEvent.GetEvent(other.gameObject, "win1");
                win2 = iTweenEvent.GetEvent(other.gameObject, "win2");
                winPingPong = iTweenEvent.GetEventInChildren(other.gameObject, "winPingPong");
            }
        }

        // Prepare to play fight result animation
        Transform awinglose = spriteLink.GetTransform("winLose");
        winLose1 = iTweenEvent.GetEvent(awinglose.gameObject, "win1");
        winLose2 = iTweenEvent.GetEvent(awinglose.gameObject, "win2");

        Transform result = spriteLink.GetTransform("result");
        resultAnim = iTweenEvent.GetEvent(result.gameObject, "animEnd");

        //背景alpha动画
        Transform alphaBg = spriteLink.GetTransform("alphaBg");
        // The first iTweenEvent component on "alphaBg" is used; it is played in the FightEnd step.
        alphaBgAnim = alphaBg.GetComponent<iTweenEvent>();

        // The daily honor cap depends on whether the hero has the isCreteOwner flag set.
        int dailyMaxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonor;
        if(Hero.Instance().isCreteOwner)
        {
            dailyMaxHonor = ConfigInstance.Instance().GetConsts.DailyMaxHonorCreteOwner;
        }
        SpriteText spriteHonor = spriteLink.GetSpriteText("honor");
        // Prefabs without an "honor" text skip this block.
        if(null != spriteHonor)
        {
            // Below the cap the glory gained is shown with "+". At or above it a localized max
            // message is shown; for example, with a cap of 100 and 100 honor today the max message
            // appears.
            if(Hero.Instance().m_Prop.dwDailyGlory < dailyMaxHonor)
            {
                spriteHonor.Text = "+" + fightProcessData.dwGloryGot;
            }
            else
            {
                LanguageManager.Instance().SetSpriteTextWithStringId(spriteHonor, "static.honor.max", null);
            }
        }

        // Registered last so the end callback is attached only after the prefab is fully set up.
        // The prefab is expected to carry a HitDestroyWhenAnimEnd component.
        HitDestroyWhenAnimEnd destroyWhenAnimEnd = anim.GetComponent<HitDestroyWhenAnimEnd>();
        HitDestroyWhenAnimEnd.AnimEndHitDelegate del = new HitDestroyWhenAnimEnd.AnimEndHitDelegate(OnHitAnimEndDelegate);
        destroyWhenAnimEnd.SetAnimEndHitDelegate(del);
    }
    /// <summary>
    /// Target of the world-boss "win2" completion. It builds the award panel only when this fight
    /// was the boss's last hit.
    /// </summary>
    void WorldBossSwitchState()
    {
        if (lastHitState)
        {
            OnRecvAwardForLastHitWorldBoss(infoData);
        }
    }
    /// <summary>
    /// Refreshes the hero's counts for all three last-hit items, then builds a panel with up to
    /// three reward slots. The inventory refresh runs even when an award panel already exists, and
    /// only the panel creation is skipped.
    /// </summary>
    void OnRecvAwardForLastHitWorldBoss(GC_WORLD_BOSS_FIGHT_ACK Data)
    {
        Hero.Instance().RefreshItem(Data.dwLastHitItem1, Data.dwLastHitItem1BindedCount, Data.dwLastHitItem1UnbindedCount);
        Hero.Instance().RefreshItem(Data.dwLastHitItem2, Data.dwLastHitItem2BindedCount, Data.dwLastHitItem2UnbindedCount);
        Hero.Instance().RefreshItem(Data.dwLastHitItem3, Data.dwLastHitItem3BindedCount, Data.dwLastHitItem3UnbindedCount);
        
        // Unity's object truth test is false once the object is destroyed, so a panel closed
        // earlier does not block creating a new one.
        if (awardObj)
        {
            return;
        }

        awardObj = Instantiate(LanguageManager.Instance().ResourceLoad(Consts.EffectPrefabPath + Consts.Effect_40Online)) as GameObject;
        SpriteLink spriteLink = awardObj.GetComponent<SpriteLink>();

        // Each slot i uses two-digit, one-based child names; for example, i = 0 looks up "name01",
        // "num01", "item01", "equip01" and "rank01".
        for (int i = 0; i < MAX_COUNT; i++)
        {
            //设置文字
            SpriteText spriteName = null;
            SpriteText spriteNum = null;
            //设置图片
            PackedSprite cSprite = null;
            PackedSprite cEquip = null;
            PackedSprite cEquipRank = null;
            string cItemName = string.Format("name{0:00}", i + 1);
            string cItemNum = string.Format("num{0:00}", i + 1);
            string cItemBG = string.Format("item{0:00}", i + 1);
            string cEquipBG = string.Format("equip{0:00}", i + 1);
            string cEquipRankName = string.Format("rank{0:00}", i + 1);

            spriteName = spriteLink.GetSpriteText(cItemName);
            spriteNum = spriteLink.GetSpriteText(cItemNum);
            cSprite = spriteLink.GetPackedSprite(cItemBG);
            cEquip = spriteLink.GetPackedSprite(cEquipBG);
            cEquipRank = spriteLink.GetPackedSprite(cEquipRankName);

            //是否有物品
            uint id = 0;
            uint cCount = 0;
            // Slot index selects the matching last-hit field group: 0 takes item 1, 1 takes item
            // 2, and 2 takes item 3.
            if (i == 0)
            {
                id = Data.dwLastHitItem1;
                cCount = Data.dwLastHitItem1Count;
            }
            if (i == 1)
            {
                id = Data.dwLastHitItem2;
                cCount = Data.dwLastHitItem2Count;
            }
            if (i == 2)
            {
                id = Data.dwLastHitItem3;
                cCount = Data.dwLastHitItem3Count;
            }
            
            // The count is unsigned, so this test is true only for zero, and empty slots have all
            // five parts hidden.
            if (cCount <= 0)
            {
                //全部状态都为0
                spriteName.transform.localScale = Vector3.zero;
                spriteNum.transform.localScale = Vector3.zero;
                cSprite.transform.localScale = Vector3.zero;
                cEquip.transform.localScale = Vector3.zero;
                cEquipRank.transform.localScale = Vector3.zero;
            }
            else
            {
                //统一缩放为1
                spriteName.transform.localScale = Vector3.one;
                spriteNum.transform.localScale = Vector3.one;
                cSprite.transform.localScale = Vector3.one;
                cEquip.transform.localScale = Vector3.one;
                cEquipRank.transform.localScale = Vector3.one;

                //设置数量
                spriteNum.Text = string.Empty + cCount;

                //判断是设置物品还是设置装备
                if (Consts.IsItem(id))   //非装备
                {
                    //设置物品正常显示
                    cEquip.transform.localScale = Vector3.zero;

                    SItemTemplate itemConfig = ConfigInstance.Instance().GetItemTemplate(id);

                    //设置物品icon
                    cSprite.PlayAnim((int)0);
                    // The icon frame is the one-based strIcon minus one, for example "5" gives
                    // frame 4.
                    cSprite.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);
                    cSprite.PauseAnim();

                    //设置物品名称
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteName, itemConfig.strName, null); 
                    
                }
                else
                {
                    //物品状态为0
                    cSprite.transform.localScale = Vector3.zero;
                    
                    SEquipTemplate itemConfig = ConfigInstance.Instance().GetEquipTemplate(id);

                    //设置装备icon
                    cEquip.PlayAnim((int)0);
                    cEquip.SetCurFrame(int.Parse(itemConfig.strIcon) - 1);
                    cEquip.PauseAnim();

                    //设置装备等级小图标
                    cEquipRank.PlayAnim((int)0);
                    // The quality badge frame is byQuality minus one, so quality 1 gives frame 0.
                    cEquipRank.SetCurFrame(itemConfig.byQuality - 1);
                    cEquipRank.PauseAnim();

                    //设置物品名称
                    LanguageManager.Instance().SetSpriteTextWithStringId(spriteName, itemConfig.strName, null); 
                    
                }
            }
        }
        
    }
    /// <summary>
    /// Spawns every effect for round nowRound and attaches the OnSwitchState callback to the effect
    /// whose "animEnd" event finishes last. The next round therefore starts only after the slowest
    /// effect of this one. It also plays the defender's hit reaction.
    /// </summary>
    void PlaySkillSequence()
    {
        nowSeq = fightProcessData.stSequence[nowRound];
        string skillPath = string.Empty;
        // If the round entry is null, it logs and returns without attaching any completion
        // callback for this round.
        if (nowSeq == null)
        {
            Debug.LogError("Sequence not found: " + nowRound);
            return;
        }

        SSkillTemplate skillConfig;
        iTweenEvent lastIte = null;
        float longestAnimTime = 0.0f;
        // The round's owner decides the perspective: the hero's own round uses the self critical
        // and physical prefabs, and any other owner uses the "others" ones.
        if (Hero.Instance().RoleId == nowSeq.dwRoleId) // Self sequence
        {
            // A critical adds its own effect, which competes with the skill effects for the
            // longest duration.
            if (fightProcessData.byAttackerCritical == 1)
            {
                skillPath = Consts.AnimPrefabPath + Consts.Anim_49BJ_Myself;

                Debug.Log("Self Critical! Skill path: " + skillPath);
                GameObject skillObj = GameObject.Instantiate(LanguageManager.Instance().ResourceLoad(skillPath) as GameObject) as GameObject;
                skillObj.transform.parent = anim.transform;
                skillObj.transform.localPosition = new Vector3(0, 0, AnimZPos);
                iTweenEvent ite = iTweenEvent.GetEventInChildren(skillObj, "animEnd");
                // Duration is the event delay plus its "time" value. For example, effects of 0.2 +
                // 1.0 and 0.5 + 0.6 give 1.2 and 1.1, so the first effect receives the callback. A
                // tie keeps the earlier effect because the test is strictly greater.
                float animTime = ite.delay + (float)ite.Values["time"];
                if (animTime > longestAnimTime)
                {
                    longestAnimTime = animTime;
                    lastIte = ite;
                }
                nowAnimObjs.Add(skillObj);
            }
            // byCount limits how many sequence nodes are read for this round.
            for (int i = 0; i < nowSeq.byCount; i++)
            {
                SSkillSequenceNode node = nowSeq.stSequence[i];
                if (node.dwRoleId == Hero.Instance().RoleId)
                {
                    // In the hero's round, the hero's physical attack uses a fixed prefab, other
                    // hero skills use strSelfAnim, and opponent nodes use strOtherAnim.
                    if (node.dwSkillId == Consts.PHYSICAL_SKILLID)
                    {
                        skillPath = Consts.AnimPrefabPath + Consts.Anim_46PT_Myself;
                    }
                    else
                    {
                        skillConfig = ConfigInstance.Instance().GetSkillById(node.dwSkillId);
                        if (skillConfig != null)
                        {
                            skillPath = Consts.AnimPrefabPath + skillConfig.strSelfAnim;
                        }
                        else
                        {
                            // When a skill config is missing, skillPath keeps the previous value
                            // (the critical prefab, an earlier node's path, or empty), and that
                            // path is instantiated.
                            Debug.LogError("Skill config not found: " + node.dwSkillId);
                        }
                    }
                }
                else
                {
                    skillConfig = ConfigInstance.Instance().GetSkillById(node.dwSkillId);
                    
                    if (skillConfig != null)
                    {
                        skillPath = Consts.AnimPrefabPath + skillConfig.strOtherAnim;
                    }
                    else
                    {
                        Debug.LogError("Skill config not found: " + node.dwSkillId);
                    }
                }
                Debug.Log("SkillId: " + node.dwSkillId + "Self skill path: " + skillPath);
                GameObject skillObj = GameObject.Instantiate(LanguageManager.Instance().ResourceLoad(skillPath) as GameObject) as GameObject;
                skillObj.transform.parent = anim.transform;
                skillObj.transform.localPosition = new Vector3(0, 0, AnimZPos);
                iTweenEvent ite = iTweenEvent.GetEventInChildren(skillObj, "animEnd");
                float animTime = ite.delay + (float)ite.Values["time"];
                if (animTime > longestAnimTime)
                {
                    longestAnimTime = animTime;
                    lastIte = ite;
                }
                nowAnimObjs.Add(skillObj);
            }
            Debug.Log("Self anim time: " + longestAnimTime);
            // Only the slowest effect reports completion, which keeps exactly one OnSwitchState
            // call per round.
            lastIte.Values.Add("oncomplete", "OnSwitchState");
            lastIte.Values.Add("oncompletetarget", gameObject);

            // The opponent's hit reaction plays together with the hero's attack.
            otherAttackedAnim.Play();
        }
        else // Other sequence
        {
            // Mirror of the hero branch: the opponent's critical and physical attacks use the
            // "Others" prefabs, the hero's nodes use strSelfAnim, and other skills use
            // strOtherAnim.
            if (fightProcessData.byAttackeeCritical == 1)
            {
                skillPath = Consts.AnimPrefabPath + Consts.Anim_48BJ_Others;

                Debug.Log("Other Critical! Skill path: " + skillPath);
                GameObject skillObj = GameObject.Instantiate(LanguageManager.Instance().ResourceLoad(skillPath) as GameObject) as GameObject;
                skillObj.transform.parent = anim.transform;
                skillObj.transform.localPosition = new Vector3(0, 0, AnimZPos);
                iTweenEvent ite = iTweenEvent.GetEventInChildren(skillObj, "animEnd");
                float animTime = ite.delay + (float)ite.Values["time"];
                if (animTime > longestAnimTime)
                {
                    longestAnimTime = animTime;
                    lastIte = ite;
                }
                nowAnimObjs.Add(skillObj);
            }
            for (int i = 0; i < nowSeq.byCount; i++)
            {
                SSkillSequenceNode node = nowSeq.stSequence[i];
                if (node.dwRoleId == Hero.Instance().RoleId)
                {
                    skillConfig = ConfigInstance.Instance().GetSkillById(node.dwSkillId);
                    if (skillConfig != null)
                    {
                        skillPath = Consts.AnimPrefabPath + skillConfig.strSelfAnim;
                    }
                    else
                    {
                        Debug.LogError("Skill config not found: " + node.dwSkillId);
                    }
                }
                else
                {
                    if (node.dwSkillId == Consts.PHYSICAL_SKILLID)
                    {
                        skillPath = Consts.AnimPrefabPath + Consts.Anim_47PT_Others;
                    }
                    else
                    {
                        skillConfig = ConfigInstance.Instance().GetSkillById(node.dwSkillId);
                        if (skillConfig != null)
                        {
                            skillPath = Consts.AnimPrefabPath + skillConfig.strOtherAnim;
                        }
                        else
                        {
                            Debug.LogError("Skill config not found: " + node.dwSkillId);
                        }
                    }
                }
                Debug.Log("SkillId: " + node.dwSkillId + "Other skill path: " + skillPath);
                GameObject skillObj = GameObject.Instantiate(LanguageManager.Instance().ResourceLoad(skillPath)) as GameObject;
                skillObj.transform.parent = anim.transform;
                skillObj.transform.localPosition = new Vector3(0, 0, AnimZPos);
                iTweenEvent ite = iTweenEvent.GetEventInChildren(skillObj, "animEnd");
                float animTime = ite.delay + (float)ite.Values["time"];
                if (animTime > longestAnimTime)
                {
                    longestAnimTime = animTime;
                    lastIte = ite;
                }
                nowAnimObjs.Add(skillObj);
            }
            Debug.Log("Other anim time: " + longestAnimTime);
            lastIte.Values.Add("oncomplete", "OnSwitchState");
            lastIte.Values.Add("oncompletetarget", gameObject);

            // The hero's hit reaction plays together with the opponent's attack.
            selfAttackedAnim.Play();
        }
    }
    /// <summary>
    /// Advanced by iTween oncomplete messages sent to this game object. Start plays round 0.
    /// Fighting plays further rounds until the last, then starts the win and win/lose animations.
    /// FightEnd plays the result and background animations. AnimState_Won has no case, so later
    /// calls do nothing.
    /// </summary>
    public void OnSwitchState()
    {
        // Switch throuth the animation
        switch (nowState)
        {
            case EAnimState.AnimState_Start:
                nowRound = 0;
                PlaySkillSequence();
                nowState = EAnimState.AnimState_Fighting;
                break;
            case EAnimState.AnimState_Fighting:
                // With bySequenceCount 3, rounds 0, 1 and 2 play. When nowRound is 2, 2 < 2 is
                // false and the closing animations start.
                if (nowRound < fightProcessData.bySequenceCount - 1)
                {
                    nowRound++;
                    // The previous round's effect list is cleared before the next round fills it.
                    nowAnimObjs.Clear();
                    PlaySkillSequence();
                }
                else
                {
                    // Unity's object test skips events that were never found or whose objects were
                    // destroyed.
                    if (win1)
                    {
                        win1.Play();
                    }
                    if (win2)
                    {
                        win2.Play();
                    }
                    if (winPingPong)
                    {
                        winPingPong.Play();
                    }
                    // Only winLose1 carries the callback, so its completion moves the machine from
                    // FightEnd to the result step.
                    if (winLose1)
                    {
                        winLose1.Values.Add("oncomplete", "OnSwitchState");
                        winLose1.Values.Add("oncompletetarget", gameObject);
                        winLose1.Play();
                    }
                    if (winLose2)
                    {
                        winLose2.Play();
                    }
                    nowState = EAnimState.AnimState_FightEnd;
                }
                break;
            case EAnimState.AnimState_FightEnd:
                {
                    if (resultAnim)
                    {
                        resultAnim.Play();
                    }

                    if(alphaBgAnim)
                    {
                        alphaBgAnim.Play();
                    }
                    nowState = EAnimState.AnimState_Won;
                }
                break;
        }
    }
    /// <summary>
    /// Material callback for the Wanted head icon. state is the PackedSprite passed to GetMaterial.
    /// The UV rect 0,0,1,1 makes the sprite show the whole loaded texture instead of a frame.
    /// </summary>
    void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        PackedSprite itemIcon = obj as PackedSprite;
        if (null != itemIcon)
        {
            itemIcon.SetMaterial(material);
            itemIcon.SetUVs(new Rect(0, 0, 1, 1));
        }
    }
    /// <summary>
    /// Button handler that opens another player's comparison panel. The button's Data holds the
    /// role id, and clicking the hero's own id does nothing.
    /// </summary>
    private void OnClickView(IUIObject sender)
    {
        UIButton button = sender as UIButton;
        uint friendID = (uint)button.Data;

        Utility.DebugStr("On thumbnail click, roleId: " + friendID);
        if (friendID == Hero.Instance().m_Info.dwRoleId)
        {
            return;
        }
        
		// 增加mask层
        GameObject OtherPanel = MoveManager.Instance().PushShowObj(button, OtherPlayerMgr.Instance().roleComparePrefab);
        
        // The panel is registered under the role id before the info request is sent. If no panel
        // was created, the method logs and sends no request.
        if (OtherPanel != null)
        {
            OtherPlayerMgr.Instance().AddOtherPanel(friendID, OtherPanel);
        }
        else
        {
            Debug.LogError("What happened?");
            return;
        }

        PacketBuilder pb = new PacketBuilder();
        // Requests the player's info with the ePeek type. The reply is handled outside this class.
        GMNetManager.Instance().SendData(pb.CGQueryPlayerInfoReq(friendID, (int)getType.ePeek), pb.GetPacket());
    }

    /// <summary>
    /// Destroys the current result prefab along with its child skill effects. Unity's object test
    /// skips it when nothing is shown or when it was already destroyed.
    /// </summary>
    public void CloseAnim()
    {
        if (anim)
        {
			Destroy(anim);
        }
    }
}
