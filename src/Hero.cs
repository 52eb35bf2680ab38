using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using UnityEngine;
using QuadeNo;

#if false
public class WorldChatsDisplay
{
	public string speakerName;
	public string speakInfo;
	public bool isSystem;
	public bool hasSetRoleName;
	public ulong roleId;
}
#endif

/// <summary>
/// Main-menu controller for the local player's character. It mirrors the server's role data, and
/// each stat setter also redraws its widget once the main menu exists.
/// </summary>
public class Hero : MonoBehaviour {

    private const float CHECK_TIME = 1f;
    private const float WORLD_MIN_TIME = 1f;
    private const float WORLD_MAX_TIME = 7200f;
    private const float SYSTEM_MIN_TIME = 3f;
    private const float SYSTEM_MAX_TIME = 30f;
    private const float FEEDBACK_MAX_TIME = 600f;

    private const string PHOTO_PATH = "";
    private const string SMALL_SIZE_PHOTO = "icon128.png";
    private const string BIG_SIZE_PHOTO = "icon256.png";

    public class PopularizeContent
    {
        public string contentText;
        public string contentUrl;
    }

    private static Hero instance = null;
	private GameObject mainMenuObj = null;
	private SpriteLink spriteLink = null;

    public RoleInfo m_Info = new RoleInfo();
    public RoleProp m_Prop = new RoleProp();
    private HeroState m_State;
    private string m_RoleName = string.Empty;
    private uint expRate = 1;
    private Hashtable m_Mercenaries = new Hashtable();
    private Hashtable m_Equips = new Hashtable();
    private Hashtable m_Skills = new Hashtable();
    private Hashtable m_Items = new Hashtable();
    private Hashtable m_QuestTasks = new Hashtable();
    private Hashtable m_DailyTasks = new Hashtable();
    private Hashtable m_Follows = new Hashtable();
    private Hashtable m_Fans = new Hashtable();
    private Hashtable m_Forgings = new Hashtable();

	// receive from packet:ArenaIdentityList
	private SArenaIdentityListItem[] arenaList = new SArenaIdentityListItem[Consts.MAX_SCENE_ID];
	private HashSet<uint> wantedList = new HashSet<uint>();

	//top
	private GameObject gemRechargeObj = null;
	private GameObject rechargeObj = null;
	
	private float m_fElapse;
	private UIButton worldChatBtn;
	private UIButton infoBtn;
	private UIButton goldBtn;
	private UIButton roleBtn;
	private UIButton guildBtn;
	private UIButton gemRechargeBtn;	
	private SpriteText doubleExp;
	private SpriteText expCountDown;
	private uint expEndTimeStamp;
	private SpriteText worldChats;
	private PackedSprite newInfoIcon;
	private SpriteText cityName;
	private SpriteText leizhu;
	private SpriteText playerName;
	private UIButton fbBtn;
	private SpriteText fbLeftCountText;
	
	//announcement
	private SpriteText systemNoticeText;
	private float m_fElapseMinSystem;
	private float m_fElapseMaxSystem;
	private PackedSprite systemNews;	
	
	//gift
	private UIButton giftBtn;
	private SpriteText giftCountDown;
	private SpriteText giftInfo;
	
	//bottom
	private UIButton activityBtn;
	private UIButton storeBtn;
	private UIButton welcomeBtn;
	
	//left
	private float m_fElapseFeedback;
	private PackedSprite headIcon;
	private SpriteText LevelText;
    private SpriteText ExpText;
    private PackedSprite expProgress;
    private SpriteText GoldText;
    private SpriteText MoneyText;
    private SpriteText HPNumber;
    private UIButton hpRecoverBtn;
    private int m_nHPRecoverTime;
    private int m_nHPEndTimeStamp;
    private SpriteText HPTimer;
    private SpriteText HPStrText;
    private SpriteText HPRecoverRate;
    private SpriteText SPNumber;
    private UIButton spRecoverBtn;
    private int m_nSPRecoverTime;
    private int m_nSPEndTimeStamp;
    private SpriteText SPTimer;
    private SpriteText SPStrText;
    private SpriteText SPRecoverRate;
    private SpriteText EPNumber;
    private UIButton epRecoverBtn;
    private int m_nEPRecoverTime;
    private int m_nEPEndTimeStamp;
    private SpriteText EPTimer;
    private SpriteText EPStrText;
    private SpriteText EPRecoverRate;
	
	private GameObject welcomeObj;
	private ArrayList displayWorldChats = new ArrayList();
	private ArrayList displaySystemNotices = new ArrayList();
	private ArrayList  PopularizeArray = new ArrayList();
	private string welcomeText;
	
	//messageBox
	private GameObject infoPanel;
	private GameObject storePanel;	
	private GameObject chatPanel;
	public bool isCreteOwner;
	
	public GameObject MainMenuObj
	{
		get{return mainMenuObj;}
	}
	
	private int oldWorldChatNum = 0;
	private int oldPrivateChatNum = 0;
	private int oldGuildChatNum = 0;
	private int oldAllTypeMsgNum = 0;
	private float m_fElapseMinChat;
    private float m_fElapseMaxChat;
	
	//own item or not
	private GameObject hpRecoverObj = null;
	private bool isOwnHPItem = false;
	private GameObject spRecoverObj = null;
	private bool isOwnSPItem = false;
	private GameObject epRecoverObj = null;
	private bool isOwnOneItem = false;
	private GameObject goldChargeObj = null;
	private GameObject propertyObj = null;
	
	private GameObject expGiftAnim = null;
	
    private GameObject changeThumbnailGO;	
	private string androidPhotoPath;
	
	private GameObject changeIconByGemObj = null;
	
	private bool forgeFinishMark;
	
	/// <summary>
	/// Shows the daily experience gift button only when the stage is valid and the level has
	/// reached the giftBtn entry of LevelShowHotKey. Below that level the stage is stored but the
	/// button is left as it is.
	/// </summary>
	private uint DailyExpGiftStage
	{
		get{return m_Prop.dwDailyExpStage;}
		set{
			m_Prop.dwDailyExpStage = value;
			ushort needLvl = (ushort)Consts.LevelShowHotKey["giftBtn"];
			if(Level < needLvl)
			{
				return;
			}
			
			if(m_Prop.dwDailyExpStage == Consts.INVALID_DAILY_EXP_STAGE)
			{
				if(giftBtn!=null)
				{
					giftBtn.gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				if(giftBtn!=null)
				{
					giftBtn.gameObject.SetActiveRecursively(true);
				}
			}			
		}
	}
	
	/// <summary>
	/// Remaining seconds before the online gift can be claimed. At zero the countdown is hidden and
	/// the button is armed to call OnClickExpGift; above zero the button is disabled.
	/// </summary>
	private uint DailyExpGiftLeftTime
	{
		get{return m_Prop.dwDailyExpTimeStamp;}
		set{
			uint oldValue = m_Prop.dwDailyExpTimeStamp;
			
			m_Prop.dwDailyExpTimeStamp = value;
			
			// The stored value is kept even before the menu exists, so OnPrepareComplete can
			// reapply it.
			if(null==giftCountDown)
			{
				return;
			}
			
			giftCountDown.Text = Utility.IntToTime((int)DailyExpGiftLeftTime);
			// The value is unsigned, so this branch is taken only when the value is exactly zero.
			if(DailyExpGiftLeftTime <= 0)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(giftInfo, "static.expGift.canGetExp");
				
				giftCountDown.transform.localScale = Vector3.zero;
				giftBtn.controlIsEnabled = true;
				giftBtn.scriptWithMethodToInvoke = this;
				giftBtn.methodToInvoke = "OnClickExpGift";
				
				// Flash effects are not added or removed while a help sequence is running.
				if(!HelpManager.Instance().IsInHelp())
				{
					AnimAttacher.Instance().AttachAnim(giftBtn.gameObject, Consts.EffectPrefabPath + Consts.Effect_05BtnFlash);
				}
			}
			else
			{	
				LanguageManager.Instance().SetSpriteTextWithStringId(giftInfo, "static.expGift.canNotGetExp");
				
				giftCountDown.transform.localScale = Vector3.one;
				giftBtn.controlIsEnabled = false;
				
				if(!HelpManager.Instance().IsInHelp())
				{
					AnimAttacher.Instance().DetachAnim(giftBtn.gameObject);
				}
			}
		}
	}
	
    public string Name
    {
        get { return m_RoleName; }
    }

    public byte[] Image
    {
        get { return m_Info.szImage; }
        set
        {
            m_Info.szImage = value;
            if (mainMenuObj == null)
            {
                return;
            }

            Utility.DebugStr("Set image: " + Utility.BytesToString(Image));
            MaterialLoadedDelegate loadedCb = new MaterialLoadedDelegate(OnHeadIconLoaded);
            ImageManager.Instance().GetMaterial(Utility.BytesToString(Image),
                                                loadedCb, headIcon);
        }
    }

    public uint RoleId
    {
        get { return m_Info.dwRoleId; }
    }

    public uint ExpRate
    {
        get { return expRate; }
    }

    public uint ExpEndTimeStamp
    {
        get { return expEndTimeStamp; }
    }

    public uint GuildId
    {
        get { return m_Info.dwGuildId; }
        set
        {
            m_Info.dwGuildId = value;
        }
    }

    public ushort Level
    {
        get { return m_Info.wLevel; }
        set
        {
            m_Info.wLevel = value;
            // Before the menu is built, only the data is stored; OnPrepareComplete later reassigns
            // Level to draw it.
            if (mainMenuObj == null)
            {
                return;
            }

			LevelText.Text = string.Empty + Level;
			
			// With no experience row for this level, the text and bar are left unchanged.
			if(ConfigInstance.Instance().GetExpById(Level) == null)
			{
				Debug.LogError("Exp null? level: " + Level);
				return;
			}
	
			uint needExp = ConfigInstance.Instance().GetExpById(Level).dwNeedExp;
            if (ExpText)
            {
                ExpText.Text = string.Empty + Exp + "/" + needExp;
            }
			
			// Bar fill is the fraction of the level's requirement reached, for example 150 of 600
			// gives a scale of 0.25.
			float progress = (float)Exp/(float)needExp;
        	expProgress.transform.localScale = new Vector3(progress, 1, 1);
        }
    }

    public uint Exp
    {
        get { return m_Info.dwExp; }
        set
        {
            m_Info.dwExp = value;
            if (mainMenuObj == null)
            {
                return;
            }
			
            ExpText.Text = string.Empty + Exp;

            // As in Level: with no experience row for this level, the bar is left unchanged.
            if (ConfigInstance.Instance().GetExpById(Level) == null)
            {
                Debug.LogError("Exp null? level: " + Level);
                return;
            }

            uint needExp = ConfigInstance.Instance().GetExpById(Level).dwNeedExp;
            ExpText.Text = string.Empty + Exp + "/" + needExp;

            float progress = (float)Exp / (float)needExp;
            expProgress.transform.localScale = new Vector3(progress, 1, 1);
        }
    }

    public ulong Gold
    {
        get { return m_Info.qwGold; }
        set
        {
            m_Info.qwGold = value;
            if (mainMenuObj == null)
            {
                return;
            }

            GoldText.Text = string.Empty + Gold;
        }
    }

    public uint Money
    {
        get { return m_Info.dwMoney; }
        set
        {
            m_Info.dwMoney = value;
            if (mainMenuObj == null)
            {
                return;
            }

            MoneyText.Text = string.Empty + Money;
        }
    }

    public uint HP
    {
        get { return m_Prop.dwHP; }
        // When HP drops below the maximum from a full bar, the recovery countdown restarts. A
        // value at or above the maximum is clamped and stops the timer.
        set
        {
            // Fullness must be read before the assignment, because the timer should restart only
            // on the step from full to not full.
            bool isFull = false;
            if (HP == HPMax)
            {
                isFull = true;
            }

            m_Prop.dwHP = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (HP < HPMax)
            {
                if (isFull)
                {
                    //Refresh timer
                    HPRecoverTime = ConfigInstance.Instance().GetConsts.HPRecoveryTime;
                }

                HPTimer.Hide(false);
                HPStrText.Hide(true);
                hpRecoverBtn.controlIsEnabled = true;
                hpRecoverBtn.scriptWithMethodToInvoke = this;
                hpRecoverBtn.methodToInvoke = "ShowHpRecoverObj";
            }
            else
            {
                // Clamp so that HP never shows above HPMax, even when recovery overshoots.
                m_Prop.dwHP = HPMax;
                HPRecoverTime = 0;

                HPTimer.Hide(true);
                HPStrText.Hide(false);
                hpRecoverBtn.controlIsEnabled = false;
            }

            HPNumber.Text = string.Empty + HP + "/" + HPMax;
        }
    }

    public uint HPMax
    {
        get { return m_Prop.dwHPMax; }
        // Raising the maximum can make a full bar non-full, which restarts the countdown in the
        // same way as losing HP.
        set
        {
            bool isFull = false;
            if (HP == HPMax)
            {
                isFull = true;
            }

            m_Prop.dwHPMax = value;
            if (mainMenuObj == null)
            {
                return;
            }

            HPNumber.Text = string.Empty + HP + "/" + HPMax;

            if (HP < HPMax)
            {
                if (isFull)
                {
                    //Refresh timer
                    HPRecoverTime = ConfigInstance.Instance().GetConsts.HPRecoveryTime;
                }

                HPTimer.Hide(false);
                HPStrText.Hide(true);
            }
            else
            {
                m_Prop.dwHP = HPMax;
                HPRecoverTime = 0;

                HPTimer.Hide(true);
                HPStrText.Hide(false);
            }
        }
    }

    /// <summary>
    /// Seconds left until the next HP recovery tick. Update lowers it by one each second while HP
    /// is below the maximum.
    /// </summary>
    public int HPRecoverTime
    {
        get { return m_nHPRecoverTime; }
        set
        {
            m_nHPRecoverTime = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (HP < m_Prop.dwHPMax && HPTimer.IsHidden())
            {
                HPTimer.Hide(false);
            }

            // On expiry it adds HPRecoveryPoints times the rate, for example 5 points at rate 2
            // gives 10 HP, then restarts from HPRecoveryTime. The HP setter clamps any overshoot
            // and may reset this timer to zero.
            if (m_nHPRecoverTime <= 0)
            {
                if (HP < HPMax)
                {
                    HP += (uint)(ConfigInstance.Instance().GetConsts.HPRecoveryPoints * m_Prop.wHPRecoverRate);
                }

                m_nHPRecoverTime = ConfigInstance.Instance().GetConsts.HPRecoveryTime;
            }

            HPTimer.Text = string.Empty + Utility.IntToTime(HPRecoverTime);
        }
    }
	
	/// <summary>
	/// Seconds left on an HP recovery-rate bonus. Once it reaches zero or below, the rate falls
	/// back to 1 and the multiplier label is hidden.
	/// </summary>
	public int HPEndTimeStamp
	{
		get { return m_nHPEndTimeStamp; }
		set
		{
			m_nHPEndTimeStamp = value;
			if (mainMenuObj == null)
			{
				return;
			}
			
			if(m_nHPEndTimeStamp <= 0)
			{
				HPRecoverRate.Hide(true);
				m_Prop.wHPRecoverRate = 1;
			}
			else
			{	
				HPRecoverRate.Hide(false);
				if(m_Prop.wHPRecoverRate == 1)
				{
					// A rate of 1 means no bonus, so the label stays empty instead of showing "(
					// X1)".
					HPRecoverRate.Text = string.Empty;
				}
				else
				{
					HPRecoverRate.Text = "( X" + m_Prop.wHPRecoverRate + ")";
				}
			}
		}
	}

    /// <summary>
    /// Same rules as HP: the timer restarts on the step from full to not full, and values are
    /// clamped at SPMax.
    /// </summary>
    public uint SP
    {
        get { return m_Prop.dwSP; }
        set
        {
            bool isFull = false;
            if (SP == SPMax)
            {
                isFull = true;
            }

            m_Prop.dwSP = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (SP < SPMax)
            {
                if (isFull)
                {
                    // Refresh timer
                    SPRecoverTime = ConfigInstance.Instance().GetConsts.SPRecoveryTime;
                }

                SPTimer.Hide(false);
                SPStrText.Hide(true);
                spRecoverBtn.controlIsEnabled = true;
                spRecoverBtn.scriptWithMethodToInvoke = this;
                spRecoverBtn.methodToInvoke = "ShowSpRecoverObj";
            }
            else
            {
                m_Prop.dwSP = SPMax;
                SPRecoverTime = 0;

                SPTimer.Hide(true);
                SPStrText.Hide(false);
                spRecoverBtn.controlIsEnabled = false;
            }

            SPNumber.Text = string.Empty + SP + "/" + SPMax;
        }
    }

    public uint SPMax
    {
        get { return m_Prop.dwSPMax; }
        set
        {
            bool isFull = false;
            if (SP == SPMax)
            {
                isFull = true;
            }

            m_Prop.dwSPMax = value;
            if (mainMenuObj == null)
            {
                return;
            }

            SPNumber.Text = string.Empty + SP + "/" + SPMax;
            if (SP < SPMax)
            {
                if (isFull)
                {
                    //Refresh timer
                    SPRecoverTime = ConfigInstance.Instance().GetConsts.SPRecoveryTime;
                }

                SPTimer.Hide(false);
                SPStrText.Hide(true);
            }
            else
            {
                m_Prop.dwSP = SPMax;
                SPRecoverTime = 0;
                SPTimer.Hide(true);
                SPStrText.Hide(false);
            }
        }
    }

    /// <summary>
    /// Same tick rule as HPRecoverTime, using the SP constants and wSPRecoverRate.
    /// </summary>
    public int SPRecoverTime
    {
        get { return m_nSPRecoverTime; }
        set
        {
            m_nSPRecoverTime = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (SP < m_Prop.dwSPMax && SPTimer.IsHidden())
            {
                SPTimer.Hide(false);
            }

            if (m_nSPRecoverTime <= 0)
            {
                if (SP < SPMax)
                {
                    SP += (uint)(ConfigInstance.Instance().GetConsts.SPRecoveryPoints * m_Prop.wSPRecoverRate);
                }

                m_nSPRecoverTime = ConfigInstance.Instance().GetConsts.SPRecoveryTime;
            }

            SPTimer.Text = string.Empty + Utility.IntToTime(SPRecoverTime);
        }
    }
	
	/// <summary>
	/// Same rules as HPEndTimeStamp, for the SP recovery rate.
	/// </summary>
	public int SPEndTimeStamp
	{
		get { return m_nSPEndTimeStamp; }
		set
		{
			m_nSPEndTimeStamp = value;
			if (mainMenuObj == null)
			{
				return;
			}
			
			if(m_nSPEndTimeStamp <= 0)
			{
				SPRecoverRate.Hide(true);
				m_Prop.wSPRecoverRate = 1;
			}
			else
			{	
				SPRecoverRate.Hide(false);
				if(m_Prop.wSPRecoverRate == 1)
				{
					SPRecoverRate.Text = string.Empty;
				}
				else
				{
					SPRecoverRate.Text = "( X" + m_Prop.wSPRecoverRate + ")";
				}
			}
		}
	}

    /// <summary>
    /// Same rules as HP. In addition, reaching full EP on iOS cancels the pending local "EP full"
    /// notification.
    /// </summary>
    public uint EP
    {
        get { return m_Prop.dwEP; }
        set
        {
            bool isFull = false;
            if (EP == EPMax)
            {
                isFull = true;
            }

            m_Prop.dwEP = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (EP < EPMax)
            {
                if (isFull)
                {
                    //Refresh timer
                    EPRecoverTime = ConfigInstance.Instance().GetConsts.EPRecoveryTime;
                }

                EPTimer.Hide(false);
                EPStrText.Hide(true);
                epRecoverBtn.controlIsEnabled = true;
                epRecoverBtn.scriptWithMethodToInvoke = this;
                epRecoverBtn.methodToInvoke = "ShowEpRecoverObj";
            }
            else
            {
                m_Prop.dwEP = EPMax;
                EPRecoverTime = 0;
                EPTimer.Hide(true);
                EPStrText.Hide(false);
                epRecoverBtn.controlIsEnabled = false;

                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // The notification id packs the tag into the upper bits and the sub-tag into
                    // the low 8 bits. SyncRoleData uses the same id, so a cancel matches the
                    // launch.
                    int id = (Consts.PUSH_TAG_PROP << 8) ^ Consts.PUSH_SUBTAG_EP;
                    if (m_Prop.dwEP >= m_Prop.dwEPMax)
                    {
                        NativeInterface.CancelLocalPush_Wrapper(id);
                    }
                }
            }

            EPNumber.Text = string.Empty + EP + "/" + EPMax;
        }
    }

    public uint EPMax
    {
        get { return m_Prop.dwEPMax; }
        set
        {
            bool isFull = false;
            if (EP == EPMax)
            {
                isFull = true;
            }

            m_Prop.dwEPMax = value;
            if (mainMenuObj == null)
            {
                return;
            }

            EPNumber.Text = string.Empty + EP + "/" + EPMax;
            if (EP < EPMax)
            {
                if (isFull)
                {
                    //Refresh timer
                    EPRecoverTime = ConfigInstance.Instance().GetConsts.EPRecoveryTime;
                }

                EPTimer.Hide(false);
                EPStrText.Hide(true);
            }
            else
            {
                m_Prop.dwEP = EPMax;
                EPRecoverTime = 0;
                EPTimer.Hide(true);
                EPStrText.Hide(false);
            }
        }
    }

    /// <summary>
    /// Same tick rule as HPRecoverTime, using the EP constants and wEPRecoverRate.
    /// </summary>
    public int EPRecoverTime
    {
        get { return m_nEPRecoverTime; }
        set
        {
            m_nEPRecoverTime = value;
            if (mainMenuObj == null)
            {
                return;
            }

            if (EP < EPMax && EPTimer.IsHidden())
            {
                EPTimer.Hide(false);
            }

            if (m_nEPRecoverTime <= 0)
            {
                if (EP < EPMax)
                {
                    EP += (uint)(ConfigInstance.Instance().GetConsts.EPRecoveryPoints * m_Prop.wEPRecoverRate);
                }

                m_nEPRecoverTime = ConfigInstance.Instance().GetConsts.EPRecoveryTime;
            }

            EPTimer.Text = string.Empty + Utility.IntToTime(EPRecoverTime);
        }
    }
	
	/// <summary>
	/// Same rules as HPEndTimeStamp, for the EP recovery rate.
	/// </summary>
	public int EPEndTimeStamp
	{
		get { return m_nEPEndTimeStamp; }
		set
		{
			m_nEPEndTimeStamp = value;
			if (mainMenuObj == null)
			{
				return;
			}
			
			if(m_nEPEndTimeStamp <= 0)
			{
				EPRecoverRate.Hide(true);
				m_Prop.wEPRecoverRate = 1;
			}
			else
			{	
				EPRecoverRate.Hide(false);
				if(m_Prop.wEPRecoverRate == 1)
				{
					EPRecoverRate.Text = string.Empty;
				}
				else
				{
					EPRecoverRate.Text = "( X" + m_Prop.wEPRecoverRate + ")";
				}
			}
		}
	}

    public static Hero Instance()
    {
        return instance;
    }

    /// <summary>
    /// The first Hero to wake becomes the shared instance; later ones never replace it.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

	/// <summary>
	/// Resets every arena slot to "no host" before asking the server. Slot i holds arena id i+1, so
	/// replies can index by byArenaId-1.
	/// </summary>
	public void GetPlayerIdentityList()
	{
		// Initialize
		for(int i = 0; i < arenaList.Length; i++)
		{
			SArenaIdentityListItem tempSArenaIdentityListItem = new SArenaIdentityListItem();
			tempSArenaIdentityListItem.byArenaId = (byte)(i+1);
			tempSArenaIdentityListItem.dwRoleId = 0;
			arenaList[i] = tempSArenaIdentityListItem;
		}
		
		PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGGetPlayerIdentityListReq(), OPB.GetPacket());
	}

    /// <summary>
    /// Builds the main menu once, then pushes all current role data into it. Called from
    /// SetRoleInfo, or after the level 1 help sequence.
    /// </summary>
    public void OnPrepareComplete()
    {
        if (mainMenuObj == null)
        {
            UnityEngine.Object original = null;
            // Some platforms use their own main menu prefab; all the others use the default one.
            if(Consts.PLATFORM == EN_PLATFORM.Platform_91 ||
				Consts.PLATFORM == EN_PLATFORM.Platform_91Android ||
				Consts.PLATFORM == EN_PLATFORM.Platform_360_Android ||
				Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
            {
                original = LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_0MainMenu_91);
            }
            else if(Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android)
			{
				original = LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_0MainMenu_UC);
			}
            else
            {
                original = LanguageManager.Instance().ResourceLoad(Consts.UIPrefabPath + Consts.UI_0MainMenu);
            }
            mainMenuObj = Instantiate(original) as GameObject;
			spriteLink = mainMenuObj.GetComponent<SpriteLink>();
			
            doubleExp = spriteLink.GetSpriteText("doubleExp");
            doubleExp.gameObject.SetActiveRecursively(false);
            expCountDown = spriteLink.GetSpriteText("expCountDown");
            expCountDown.gameObject.SetActiveRecursively(false);
            cityName = spriteLink.GetSpriteText("cityName");
			leizhu = spriteLink.GetSpriteText("leizhu");
			leizhu.gameObject.SetActiveRecursively(false);			
			playerName = spriteLink.GetSpriteText("playerName");
			playerName.gameObject.SetActiveRecursively(false);
						
			LevelText = spriteLink.GetSpriteText("level");
            ExpText = spriteLink.GetSpriteText("exp");
            expProgress = spriteLink.GetPackedSprite("expProgress");
            GoldText = spriteLink.GetSpriteText("gold");
            MoneyText = spriteLink.GetSpriteText("gem");
            HPNumber = spriteLink.GetSpriteText("HP");
            HPTimer = spriteLink.GetSpriteText("HPTimer");
            HPStrText = spriteLink.GetSpriteText("HPStr");
            HPRecoverRate = spriteLink.GetSpriteText("HPRate");
            SPNumber = spriteLink.GetSpriteText("SP");
            SPTimer = spriteLink.GetSpriteText("SPTimer");
            SPStrText = spriteLink.GetSpriteText("SPStr");
            SPRecoverRate = spriteLink.GetSpriteText("SPRate");
            EPNumber = spriteLink.GetSpriteText("EP");
            EPTimer = spriteLink.GetSpriteText("EPTimer");
            EPStrText = spriteLink.GetSpriteText("EPStr");
            EPRecoverRate = spriteLink.GetSpriteText("EPRate");
            hpRecoverBtn = spriteLink.GetButton("hpBtn");
            epRecoverBtn = spriteLink.GetButton("epBtn");
            spRecoverBtn = spriteLink.GetButton("spBtn");
			
			goldBtn = spriteLink.GetButton("goldBtn");
			// Gold buying is wired up only when the server config enables it.
			if(ConfigInstance.Instance().GetConsts.OpenGoldBuying != 0)
			{
				goldBtn.controlIsEnabled = true;
				goldBtn.scriptWithMethodToInvoke = this;
				goldBtn.methodToInvoke = "OnClickGoldBtn";
			}
			else
			{
				goldBtn.controlIsEnabled = false;
			}			
			gemRechargeBtn = spriteLink.GetButton("gemBtn");
			gemRechargeBtn.scriptWithMethodToInvoke = this;
			gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";
			
            worldChats = spriteLink.GetSpriteText("worldChats");
			LanguageManager.Instance().SetSpriteText(worldChats, string.Empty);
            infoBtn = spriteLink.GetButton("infoBtn");
			infoBtn.scriptWithMethodToInvoke = this;
			infoBtn.methodToInvoke = "OnClickInfoBtn";
			newInfoIcon = spriteLink.GetPackedSprite("newInfoIcon");
			newInfoIcon.transform.localScale = Vector3.zero;				
			roleBtn = spriteLink.GetButton("iconBtn");
			worldChatBtn = spriteLink.GetButton("worldChatBtn");
			worldChatBtn.scriptWithMethodToInvoke = this;
			worldChatBtn.methodToInvoke = "OnClickWorldChatBtn";
			
			UIButton btn91 = spriteLink.GetButton("91Btn");
			btn91.scriptWithMethodToInvoke = this;
			btn91.methodToInvoke = "OnClick91";
			UIButton btnFAQ = spriteLink.GetButton("faqBtn");
			btnFAQ.gameObject.transform.localScale = Vector3.zero;
			headIcon = spriteLink.GetPackedSprite("headIcon");
			headIcon.PlayAnim(0);
			headIcon.PauseAnim();
			headIcon.SetCurFrame(Consts.GetRoleAvatar(m_Info.byGender,m_Info.byRace));
			
			guildBtn = spriteLink.GetButton("guildBtn");
			guildBtn.scriptWithMethodToInvoke = this;
			guildBtn.methodToInvoke = "SendGuildIdReq";
			systemNoticeText = spriteLink.GetSpriteText("systemNotice");
			LanguageManager.Instance().SetSpriteText(systemNoticeText, string.Empty);
			systemNews =  spriteLink.GetPackedSprite("systemNews");
			systemNews.gameObject.transform.localScale = Vector3.zero;
			
			giftBtn = spriteLink.GetButton("giftBtn");
			giftCountDown = spriteLink.GetSpriteText("giftCountDown");
			giftInfo = spriteLink.GetSpriteText("giftInfo");
			
			activityBtn = spriteLink.GetButton("activityBtn");
			storeBtn = spriteLink.GetButton("storeBtn");
			storeBtn.scriptWithMethodToInvoke = this;
			storeBtn.methodToInvoke = "OnClickStoreBtn";
			welcomeBtn = spriteLink.GetButton("welcomeBtn");
			welcomeBtn.scriptWithMethodToInvoke = this;
			welcomeBtn.methodToInvoke = "OnClickWelcomeBtn";
        }

        // Buttons are shown or hidden by level only up to NeedCheckHotKeyLevel. Above that, the
        // prefab's own active state is kept.
        if (m_Info.wLevel <= Consts.NeedCheckHotKeyLevel)
        {
            foreach (DictionaryEntry entry in Consts.LevelShowHotKey)
            {
                UIButton tmpBtn = spriteLink.GetButton(entry.Key as string);
                if (tmpBtn == null)
                {
                    continue;
                }

                if (m_Info.wLevel < (ushort)entry.Value)
                {
                    tmpBtn.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    tmpBtn.gameObject.SetActiveRecursively(true);
                }
            }
        }

        // A rate of zero would make every recovery tick add nothing, so zero is treated as 1.
        // SyncRoleData applies the same rule.
        if (m_Prop.wHPRecoverRate == 0)
        {
            m_Prop.wHPRecoverRate = 1;
        }
        if (m_Prop.wSPRecoverRate == 0)
        {
            m_Prop.wSPRecoverRate = 1;
        }
        if (m_Prop.wEPRecoverRate == 0)
        {
            m_Prop.wEPRecoverRate = 1;
        }

        PresetSkills();
        m_RoleName = Utility.BytesToString(m_Info.szName);
        // Self-assignments run each setter again now that the widgets exist. The end-time setters
        // run before the recover timers, and both run before HP/SP/EP, so the rates and timers are
        // settled before the bars are drawn.
        Level = Level;
        Gold = Gold;
        Money = Money;
		HPEndTimeStamp = (int)m_Prop.dwHPEndTimeStamp;
		EPEndTimeStamp = (int)m_Prop.dwEPEndTimeStamp;
		SPEndTimeStamp = (int)m_Prop.dwSPEndTimeStamp;		
        HPRecoverTime = (int)m_Prop.dwHPStamp;
        SPRecoverTime = (int)m_Prop.dwSPStamp;
        EPRecoverTime = (int)m_Prop.dwEPStamp;
        HP = HP;
        SP = SP;
        EP = EP;
        Image = Image;
		
		// Unspent attribute points make the role button flash.
		if(m_Prop.dwPoints > 0)
		{
			GameObject animRoot3 = AnimAttacher.Instance().AddChildGO(roleBtn.gameObject,
				                                 Consts.EffectPrefabPath + Consts.Effect_02RoleFlash,
                                                 new Vector3(0, 0, -12), new Quaternion(0, 0, 0, 0));
			animRoot3.transform.localScale = new Vector3(1.1f,1.1f,1.1f);	
		}			
        GuildId = GuildId;
		
		//Exp stage
		DailyExpGiftStage = DailyExpGiftStage;
		DailyExpGiftLeftTime = DailyExpGiftLeftTime;

        // Marks that role data is present; equip, skill and item replies later move this state
        // forward.
        m_State = HeroState.HeroState_GotRoleData;
		
        WorldChatSaveFile.Instance().Init();
        ChatSaveFile.Instance().Init();
        AllTypesMessageSaveFile.Instance().Init();
		BattleTimeSaveFile.Instance().Init();
		GuildChatSaveFile.Instance().Init();

        //Send packet to get mercenary list
        PacketBuilder OPB = new PacketBuilder();
		GMNetManager.Instance().SendData(OPB.CGMercenaryMyListReq(), OPB.GetPacket());
		
		OrderManager.Instance().Init();
		// Get IdentityList
		GetPlayerIdentityList();
				
		// The starting scene is derived from the quest task through SceneId.
		SceneLoader.Instance().LoadScene(SceneId);
		
		Instance().ChangeCityName(SceneId);
		
		GMNetManager.Instance().SendData(OPB.CGGuildFightBattleGetWinnerGuildReq(), OPB.GetPacket());
		GMNetManager.Instance ().SendData(OPB.CGGetDailyTargetListReq (), OPB.GetPacket());
		// Notices queued before this point are discarded, and the ticker starts blank.
		displaySystemNotices.Clear();
		systemNews.gameObject.transform.localScale = Vector3.zero;
		systemNoticeText.Text = string.Empty;
	}
	
	private void OnClickWelcomeBtn()
	{
		LoadXmlForFilling();
	}
	
    /// <summary>
    /// The timestamp query parameter makes each request a distinct URL. Input is blocked until the
    /// reply arrives.
    /// </summary>
    private void LoadXmlForFilling()
    {
        string URL = StoredData.Instance().GetValueByKey(Consts.Store_ClientConfigUrl);
        string newUrl = URL + Consts.WelcomeFile + "?p=" + Utility.GetNowUTC();
        WWW www = new WWW(newUrl);
        StartCoroutine(WaitForRequestWelcome(www));
		BlockManager.Instance().Block();
    }

    IEnumerator WaitForRequestWelcome(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            // An HTML reply is taken as an error page; it is logged and not parsed.
            if (www.text.IndexOf("<html>") != -1)
            {
                Debug.LogWarning("Recv html. WWW Text: " + www.text + ". File: " + Consts.WelcomeFile);
				BlockManager.Instance().Unblock();
            }
            else
            {
				BlockManager.Instance().Unblock();
                string fileText = www.text;
                byte[] bytes = Utility.StringToBytes(fileText);
                byte[] Bytes = new byte[bytes.Length - 3];
                // Removes a leading UTF-8 byte order mark so the XML parser sees "<" first.
                if (bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf)
                {
                    for (int i = 0; i < bytes.Length - 3; i++)
                    {
                        Bytes[i] = bytes[i + 3];
                    }
                    fileText = Utility.BytesToString(Bytes);
                }

                ParseWelcomeFile(fileText);
            }
        }
        else if (www != null)
        {
            Debug.LogWarning("WWW url: " + www.url + ". error: " + www.error);
			BlockManager.Instance().Unblock();
        }
    }
    
    /// <summary>
    /// Expects /welcome/billboard for the main text, and /welcome/popularize children that each
    /// have a text node first and a url node second.
    /// </summary>
    private void ParseWelcomeFile(string fileText)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(fileText);
		
        XmlNode welcomeNode = xmlDoc.SelectSingleNode("/welcome/billboard");
        welcomeText = welcomeNode.InnerText;
		
		XmlNode dispalyPopularize = xmlDoc.SelectSingleNode("/welcome/popularize");
		XmlNodeList nodelist = dispalyPopularize.ChildNodes;
		
		if(nodelist != null)
		{
			PopularizeArray.Clear();
			foreach (XmlNode node in nodelist) 
			{
				XmlNodeList PopularizeNodeList = node.ChildNodes;
				PopularizeContent tempPopularizeContent = new PopularizeContent();
				tempPopularizeContent.contentText = (PopularizeNodeList.Item(0).InnerText);
				tempPopularizeContent.contentUrl = (PopularizeNodeList.Item(1).InnerText);
				PopularizeArray.Add(tempPopularizeContent);
			}	
		}
        if (welcomeObj == null)
        {
            welcomeObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_76Welcome)) as GameObject;
        }
		
        SpriteLink link = welcomeObj.GetComponent<SpriteLink>();      
        UIButton exitBtn = link.GetButton("exitBtn");
        SecondModuleDialogManager.Instance().ShowCustomModuleDialog(welcomeObj, exitBtn);
		
		// The content is filled in only after the dialog manager has positioned the dialog,
		// through this callback.
		SecondModuleDialogManager.OnPositionDelegate showWelcomeDelegate = new SecondModuleDialogManager.OnPositionDelegate(ShowWelcomeInfo);
		SecondModuleDialogManager.Instance().SetOnPositionDelegate(showWelcomeDelegate);
    }
	
   	public void ShowWelcomeInfo()
	{
		SpriteLink link = welcomeObj.GetComponent<SpriteLink>();
		SpriteText info = link.GetSpriteText("info");
		LanguageManager.Instance().SetSpriteText(info, welcomeText);
		UIScrollList scrollList = link.GetScroll("welcome");	
		UIListItemContainer uiLIC = link.GetTransform("container").GetComponent<UIListItemContainer>();
		uiLIC.ScanChildren();
		scrollList.AddItem(uiLIC);
		scrollList.ScrollToItem(0, 0.5f);
		
		UIScrollList popularizeList = link.GetScroll("pop");
		for(int i = 0; i < PopularizeArray.Count; i++)
		{
			GameObject popularizeObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_64Welcome_Res)) as GameObject;
			SpriteLink popularizeLink = popularizeObj.GetComponent<SpriteLink>();
			SpriteText popularizeSprite = popularizeLink.GetSpriteText("info");
			LanguageManager.Instance().SetSpriteText(popularizeSprite,(PopularizeArray[i] as PopularizeContent).contentText);
			UIButton btn = popularizeLink.GetButton("btn");
			btn.gameObject.transform.localScale = Vector3.zero;
			popularizeObj.transform.parent = welcomeObj.transform;
			popularizeList.AddItem(popularizeObj);
		}
		popularizeList.ScrollToItem(0,0.5f);
	}
	
	/// <summary>
	/// Each block of ten quest tasks belongs to one scene. Task 25 gives (25-1)/10+1 = 3; task 0 or
	/// below gives scene 1; results are capped at MAX_SCENE_ID.
	/// </summary>
	public int SceneId
	{
		get
		{
			int nTaskId = m_Prop.byQuestTaskId;
			int	nSceneId = 0;
			if(nTaskId <= 0)
			{
				nSceneId = 1;
			}
			else
			{
	            nSceneId = (nTaskId - 1) / 10 + 1;
	            if (nSceneId > Consts.MAX_SCENE_ID)
	            {
	                nSceneId = Consts.MAX_SCENE_ID;
	            }
			}
       		return nSceneId;
		}
	}
	
	Hashtable targetList = new Hashtable();	
	public Hashtable TargetList
	{
		set { targetList = value;}
		get { return targetList;}
	}
	
	/// <summary>
	/// Replaces the whole daily target list. Duplicate target ids in one reply would throw from
	/// Hashtable.Add.
	/// </summary>
	public void OnRecvTargetList(GC_GET_DAILY_TARGET_LIST_ACK Data)
	{
		targetList.Clear ();
		for(int i=0;i<Data.dwCount;i++)
		{
			TargetState temp = new TargetState();
			
			temp.dwTargetId = Data.stList[i].dwTargetId;
			temp.dwDoCount = Data.stList[i].dwDoCount;
			temp.dwMaxCount = Data.stList[i].dwMaxDoCount;
			temp.isGetReward = Data.stList[i].byExchanged == 0 ? false : true;
			
			targetList.Add(temp.dwTargetId,temp);
		}
	}
	
	/// <summary>
	/// Marks a target as completed but not yet claimed; unknown ids are ignored.
	/// </summary>
	public void ChangeTargetState(uint targetId)
	{
		if(!TargetList.Contains(targetId))
			return;
		
		TargetState OldTargetState = TargetList[targetId] as TargetState;
		OldTargetState.dwDoCount = OldTargetState.dwMaxCount;
		OldTargetState.isGetReward = false;
		
		targetList[targetId] = OldTargetState;
	}
	
	/// <summary>
	/// True as soon as any target is completed and unclaimed. Update uses this to flash the
	/// activity button.
	/// </summary>
	public bool CheckTargetIsCanGetReward()
	{
		bool IsCanGetReward = false;
		
		foreach(TargetState targetState in TargetList.Values)
		{
			if(targetState.dwDoCount >= targetState.dwMaxCount && !targetState.isGetReward)
			{
				return true;
			}
		}
		
		return IsCanGetReward;
	}
	
	/// <summary>
	/// nowSceneId is 1-based, both for CityArr and for the arena ids. The host label and name
	/// appear only when that arena has a non-zero host.
	/// </summary>
	public void ChangeCityName(int nowSceneId)
	{
		leizhu.gameObject.SetActiveRecursively(false);
		playerName.gameObject.SetActiveRecursively(false);
		LanguageManager.Instance().SetSpriteTextWithStringId(cityName, Consts.CityArr[nowSceneId - 1]);
		
		if(arenaList.Length == 0)
			return;
		
		for(int i = 0;i < arenaList.Length;i++)
		{
			if(arenaList[i].byArenaId == nowSceneId && arenaList[i].dwRoleId != 0)
			{
				leizhu.gameObject.SetActiveRecursively(true);
				LanguageManager.Instance().SetSpriteTextWithStringId(leizhu, "static.leizhu");
				PlayerBaseInfoRecvDelegate callBack = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(arenaList[i].dwRoleId, callBack);
			}
		}
	}

    /// <summary>
    /// Entries are stored at byArenaId-1, so ids must lie between 1 and MAX_SCENE_ID.
    /// </summary>
    public void RecvArenaIdentityPlayerList(GC_ARENA_IDENTITY_PLAYER_LIST_ACK Data)
	{
		if(Data.byCount == 0)
			return;
		
		for(int i=0;i<Data.byCount;i++)
		{
			arenaList[Data.stList[i].byArenaId-1].byArenaId = Data.stList[i].byArenaId;
			arenaList[Data.stList[i].byArenaId-1].dwRoleId = Data.stList[i].dwRoleId;
			
			if(SceneLoader.Instance().NowSceneId == Data.stList[i].byArenaId && Data.stList[i].dwRoleId != 0)
			{
				leizhu.gameObject.SetActiveRecursively(true);
				LanguageManager.Instance().SetSpriteTextWithStringId(leizhu, "static.leizhu");
				PlayerBaseInfoRecvDelegate callBack = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.stList[i].dwRoleId, callBack);
			}
		}
	}
	
	/// <summary>
	/// A host flag of 0 clears the slot; any other value stores the role as host. The label changes
	/// only when the arena is the current scene.
	/// </summary>
	public void RecvPlayerArenaIdentityNotify(GC_PLAYER_ARENA_IDENTITY_NOTIFY Data)
	{
        Utility.DebugStr("ArenaId: " + Data.byArenaId + ". isArenaHost:" + Data.byIsArenaHost + ". RoleId: " + Data.dwRoleId);
		if(Data.byIsArenaHost == 0)
		{
			arenaList[Data.byArenaId - 1].dwRoleId = 0;
		}
		else
		{
			arenaList[Data.byArenaId - 1].dwRoleId = Data.dwRoleId;
		}

		if(SceneLoader.Instance().NowSceneId == Data.byArenaId)
		{
			if(Data.byIsArenaHost == 0)
			{
				leizhu.gameObject.SetActiveRecursively(false);
                playerName.gameObject.SetActiveRecursively(false);
			}
			else
			{
				leizhu.gameObject.SetActiveRecursively(true);
				LanguageManager.Instance().SetSpriteTextWithStringId(leizhu, "static.leizhu");
				PlayerBaseInfoRecvDelegate callBack = new PlayerBaseInfoRecvDelegate(OnPlayerBaseInfoRecv);
				OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(Data.dwRoleId, callBack);
			}
		}
		
		RefreshSinglePlayerIdentity(Data.dwRoleId);
	}
	
	public void RecvWantedIdentityPlayerList(GC_WANTED_IDENTITY_PLAYER_LIST_ACK Data)
	{
		if(Data.byCount == 0)
			return;
		
		for(int i=0;i<Data.byCount;i++)
		{
			wantedList.Add(Data.dwList[i]);
		}
	}
	
	/// <summary>
	/// A role already in the set is removed whatever the flag says. A new role is added only when
	/// byIsWanted is non-zero.
	/// </summary>
	public void RecvPlayerWantedDentityNotify(GC_PLAYER_WANTED_IDENTITY_NOTIFY Data)
	{
		if(wantedList.Contains(Data.dwRoleId))
		{
			wantedList.Remove(Data.dwRoleId);
		}
		else if(Data.byIsWanted != 0)
		{
			wantedList.Add(Data.dwRoleId);
		}
		
		RefreshSinglePlayerIdentity(Data.dwRoleId);
	}
	
	/// <summary>
	/// Role id 0 matches every empty slot, because empty slots hold 0.
	/// </summary>
	public bool IsArena(uint roleId)
	{
		for(int i=0;i<arenaList.Length;i++)
		{
			if(arenaList[i].dwRoleId == roleId)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsWanted(uint roleId)
	{
		return wantedList.Contains(roleId);
	}
	
	/// <summary>
	/// Pushes the new arena or wanted badge to every list that is currently open and may show this
	/// role.
	/// </summary>
	private void RefreshSinglePlayerIdentity(uint roleId)
	{
		if(ChallengesContainer.Instance())
		{
			(ChallengesContainer.Instance() as ChallengesContainer).Refresh(roleId);
		}
		
		if(OtherPlayerMgr.Instance())
		{
			OtherPlayerMgr.Instance().RefreshSingleRole(roleId);
		}
		
		if(FriendsContainer.Instance())
		{
			(FriendsContainer.Instance() as FriendsContainer).RefreshSinglePlayer(roleId);
		}
		if(FollowContainer.Instance())
		{
			(FollowContainer.Instance() as FollowContainer).RefreshSinglePlayer(roleId);
		}
		if(FansContainer.Instance())
		{
			(FansContainer.Instance() as FansContainer).RefreshSinglePlayer(roleId);
		}
		if(SearchResultContainer.Instance())
		{
			SearchResultContainer.Instance().RefreshSinglePlayer(roleId);
		}
		if(MyMercenaryContainer.Instance())
		{
			(MyMercenaryContainer.Instance() as MyMercenaryContainer).RefreshSinglePlayer(roleId);
		}

		if(MoreMercenaryContainer.Instance())
		{
			(MoreMercenaryContainer.Instance() as MoreMercenaryContainer).RefreshSinglePlayer(roleId);
		}
		
		ArrayList SomebodyMercContainers = SomebodyMercenaryContainer.AllSomebodyMercContainers();
		foreach(SomebodyMercenaryContainer mercContainer in SomebodyMercContainers)
		{
			if(mercContainer != null)
			{
				mercContainer.RefreshSinglePlayer(roleId);
			}
		}

		if(WantedContainer.Instance())
		{
			(WantedContainer.Instance() as WantedContainer).RefreshSinglePlayer(roleId);
		}
	}
	
    /// <summary>
    /// Fills in the arena host's name once its base info arrives.
    /// </summary>
    public void OnPlayerBaseInfoRecv(SPlayerBaseInfo playerInfo, object obj) {
		
		if(null == playerName)
		{
			return;
		}
		
		playerName.gameObject.SetActiveRecursively(true);
		string tempStr = Utility.BytesToString(playerInfo.stInfo.szName);
		LanguageManager.Instance().SetSpriteText(playerName, tempStr);
    }
	
	//info
	public void OnClickInfoBtn()
	{
		if(MessagePanel.Instance() != null)
		{
			return;
		}		
		infoPanel = Resources.Load(Consts.UIPrefabPath + Consts.UI_37ChatPanel) as GameObject;
		MoveManager.Instance().PushShowObj(infoBtn, infoPanel);
	}
	
	//store
	public void OnClickStoreBtn()
	{
		if(Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
        {
            storePanel = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store_DL) as GameObject;
        }
        else
        {
            storePanel = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        }
		GameObject targetGO = MoveManager.Instance().PushShowObj(storeBtn, storePanel);
		if(targetGO == null)
		{
			return;
		}
		RadioButtonTab rbt = targetGO.GetComponentInChildren<RadioButtonTab>();
		rbt.defaultSelect = 0;		
	}
	
	
	//world chat
	public void OnClickWorldChatBtn()
	{
		if(MessagePanel.Instance() != null)
		{
			return;
		}		
		chatPanel = Resources.Load(Consts.UIPrefabPath + Consts.UI_37ChatPanel) as GameObject;
		GameObject targetGO = MoveManager.Instance().PushShowObj(worldChatBtn, chatPanel);
		if(targetGO == null)
		{
			return;
		}
		RadioButtonTab rbt = targetGO.GetComponentInChildren<RadioButtonTab>();
		rbt.defaultSelect = 1;
	}
	
	//guild
	public void SendGuildIdReq()
	{
		PacketBuilder OPB = new PacketBuilder();
		GMNetManager.Instance().SendData(OPB.CGSelfGuildIdReq(), OPB.GetPacket());
	}

	public void OnRecvGuildId(uint guildId)
	{
        GuildId = guildId;

        if (NotInGuildPanel.Instance() == null && InGuildPanel.Instance() == null)
		{			
			if(guildId == Consts.INVALID_GUILDID)
			{
				MoveManager.Instance().PushShowObj(guildBtn,Resources.Load(Consts.UIPrefabPath + Consts.UI_26GuildRank_NoGuild) as GameObject);
			}
			else
			{
				MoveManager.Instance().PushShowObj(guildBtn,Resources.Load(Consts.UIPrefabPath + Consts.UI_20Guild) as GameObject);
			}
		}
	}
	
    // 91 talk data
    private void OnClick91()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Consts.OPEN_91 && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            {
                NativeInterface.Open91_Wrapper();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android
				|| Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android 
				|| Consts.PLATFORM == EN_PLATFORM.Platform_360_Android
				|| Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
            {
                Debug.Log("Enter 91Platform...Platform: " + Consts.PLATFORM);
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("enterPlatform");
            }
        }
    }

    private void OnClickFaq91()
    {
        if (!Consts.OPEN_91 || Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        NativeInterface.Faq91_Wrapper();
    }
    
    public void ReceiveNewMessage()
    {
		if(infoBtn == null)
		{
			Debug.LogError("Info button not got");
			return;
		}
		
		newInfoIcon.transform.localScale = Vector3.one;
    }
	
	public void CheckFinished()
	{
		if(infoBtn == null)
		{
			Debug.LogError("infoBtn is null");
			return;
		}
		
		newInfoIcon.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Counts build up until the message panel accepts them. Channel codes used here: 1 private, 2
	/// world, 3 guild. If the panel is closed, only the new-mail icon is shown.
	/// </summary>
	public void CountNowWorldMsg(int count)
	{
		oldWorldChatNum += count;
		
		if(oldWorldChatNum <= 0)
		{
			return;
		}
		
		if(MessagePanel.Instance())
		{
			// A false return means the panel is already showing that channel, so the pending count
			// is dropped.
			if(MessagePanel.Instance().ReceiveNewMessage(oldWorldChatNum,2))
			{
				ReceiveNewMessage();
			}
			else
			{
				oldWorldChatNum=0;
			}
		}
		else
		{
			ReceiveNewMessage();
		}
	}
	
	public void CountNowPrivateMsg(int count)
	{
		oldPrivateChatNum += count;
		
		if(oldPrivateChatNum <= 0)
		{
			return;
		}
		
		if(MessagePanel.Instance())
		{
			if(MessagePanel.Instance().ReceiveNewMessage(oldPrivateChatNum, 1))
			{
				ReceiveNewMessage();
			}
			else
			{
				oldPrivateChatNum=0;
			}
		}
		else
		{
			ReceiveNewMessage();
		}
	}
	
	public void CountNowGuildMsg(int count)
	{
		oldGuildChatNum += count;
		
		if(oldGuildChatNum <= 0)
		{
			return;
		}
		
		if(MessagePanel.Instance())
		{
			if(MessagePanel.Instance().ReceiveNewMessage(oldGuildChatNum, 3))
			{
				ReceiveNewMessage();
			}
			else
			{
				oldGuildChatNum=0;
			}
		}
		else
		{
			ReceiveNewMessage();
		}
	}
	
	public void CountNowAllTypeMsg(int count)
	{
		oldAllTypeMsgNum += count;
		
		if(oldAllTypeMsgNum <= 0)
		{
			return;
		}
		
		if(MessagePanel.Instance())
		{
			if(MessagePanel.Instance().ReceiveNewAllTypeMsg(oldAllTypeMsgNum))
			{
				ReceiveNewMessage();
			}
			else
			{
				oldAllTypeMsgNum=0;
			}
		}
		else
		{
			ReceiveNewMessage();
		}
	}
	
	public void ClearWorldDisplayNum(int count)
	{
		oldWorldChatNum = count;
		
		if(MessagePanel.Instance())
		{
			MessagePanel.Instance().HideChatNum(2);
		}
	}
	
	public void ClearPrivateDisplayNum(int count)
	{
		oldPrivateChatNum = count;
		
		if(MessagePanel.Instance())
		{
			MessagePanel.Instance().HideChatNum(1);
		}
	}
	
	public void ClearGuildDisplayNum(int count)
	{
		oldGuildChatNum = count;
		
		if(MessagePanel.Instance())
		{
			MessagePanel.Instance().HideChatNum(3);
		}
	}
	
	public void ClearAllTypeDisplayNum(int count)
	{
		oldAllTypeMsgNum = count;
		
		if(MessagePanel.Instance())
		{
			MessagePanel.Instance().HideMsgNum();
		}
	}
	
	public int OldWorldChatNum
	{
		get{return this.oldWorldChatNum;}
	}
	
	public int OldGuildChatNum
	{
		get{return this.oldGuildChatNum;}
	}
	
	public int OldPrivateChatNum
	{
		get{return this.oldPrivateChatNum;}
	}
	
	public int OldAllTypeMsgNum
	{
		get{return this.oldAllTypeMsgNum;}
	}
	
	/// <summary>
	/// Entries from INVALID_ROLEID are system lines and are ready at once. Player lines wait until
	/// OnRecvPlayerBaseInfo supplies the speaker name.
	/// </summary>
	public void DisplayWorldChat(ChatMsg msg)
	{
		string info = Utility.BytesToString(msg.szMsg);
		
		WorldChatsDisplay display = new WorldChatsDisplay();
		display.speakerName = string.Empty;
		display.speakInfo = info;
		
		if(msg.stBaseInfo.dwRoleId == Consts.INVALID_ROLEID)
		{
			display.isSystem = true;
			display.hasSetRoleName = true;
			displayWorldChats.Add(display);
		}
		else
		{
			display.roleId = msg.stBaseInfo.dwRoleId;
			display.isSystem = false;
			display.hasSetRoleName = false;
			displayWorldChats.Add(display);
			
			PlayerBaseInfoRecvDelegate tmpDel = new PlayerBaseInfoRecvDelegate(OnRecvPlayerBaseInfo);
			OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(msg.stBaseInfo.dwRoleId, tmpDel);
		}
	}
	
	/// <summary>
	/// Names every queued line from this role, including lines queued before the request was made.
	/// </summary>
	public void OnRecvPlayerBaseInfo(SPlayerBaseInfo playerInfo, object obj) {
		foreach(WorldChatsDisplay display in displayWorldChats)
		{
			if(display.roleId == playerInfo.stInfo.dwRoleId)
			{
				display.speakerName = Utility.BytesToString(playerInfo.stInfo.szName);
				display.hasSetRoleName = true;
			}
		}
    }

    /// <summary>
    /// Opens the HP recovery dialog at most once at a time, listing each HP item with the amount
    /// held. The tip text depends on whether any of them is held.
    /// </summary>
    public void ShowHpRecoverObj()
    {
        isOwnHPItem = false;

        if (hpRecoverObj)
        {
            return;
        }
		if(hpRecoverObj == null)
		{
        	hpRecoverObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_86RecoveryEP)) as GameObject;
		}

        SpriteLink link = hpRecoverObj.GetComponent<SpriteLink>();
        SpriteText recoverTitle = link.GetSpriteText("title");

        LanguageManager.Instance().SetSpriteTextWithStringId(recoverTitle,
                                                             "static.recoverHp.title");
        SpriteText gotWayTip = link.GetSpriteText("getWayTip");
        LanguageManager.Instance().SetSpriteTextWithStringId(gotWayTip,
                                                             "static.recoverHp.gotWay");
        gotWayTip.gameObject.SetActiveRecursively(false);

        SpriteText freeRecoverInfo = link.GetSpriteText("freeRecoverInfo");
        freeRecoverInfo.gameObject.SetActiveRecursively(false);

        SpriteText freeTip = link.GetSpriteText("freeTip");
        freeTip.gameObject.SetActiveRecursively(false);

        UIButton freeOk = link.GetButton("freeOk");
        freeOk.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < Consts.HP_RECOVER_ITEMID.Length; i++)
        {
            SItemTemplate itemTmpl = ConfigInstance.Instance().GetItemTemplate(Consts.HP_RECOVER_ITEMID[i]);

            string iconObjString = string.Format("itemIcon{0:00}", i);
            PackedSprite iconObj = link.GetPackedSprite(iconObjString);

            string numberObjString = string.Format("itemNum{0:00}", i);
            SpriteText numberObj = link.GetSpriteText(numberObjString);

            string nameObjString = string.Format("itemName{0:00}", i);
            SpriteText nameObj = link.GetSpriteText(nameObjString);

            string btnObjString = string.Format("itemBtn{0:00}", i);
            UIButton btnObj = link.GetButton(btnObjString);

            iconObj.PlayAnim(0);
            iconObj.PauseAnim();
            // strIcon holds a 1-based frame number, and the sprite frames are 0-based.
            iconObj.SetCurFrame(Int32.Parse(itemTmpl.strIcon) - 1);

            LanguageManager.Instance().SetSpriteTextWithStringId(nameObj, itemTmpl.strName);
            numberObj.Text = string.Empty + GetItemAmountByID(itemTmpl.dwItemId);
            if (GetItemAmountByID(itemTmpl.dwItemId) > 0)
            {
                isOwnHPItem = true;
            }

            EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOneItem);
            // The item id travels on the button, so one handler serves every slot.
            btnObj.Data = itemTmpl.dwItemId;
            btnObj.SetValueChangedDelegate(del);
        }

        SpriteText recoverTip = link.GetSpriteText("recoverTip");
        if (isOwnHPItem)
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverHp.withHp");
        }
        else
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverHp.withoutHp");
        }

        UIButton exitButton = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(hpRecoverObj, exitButton);
    }

    public void ShowSpRecoverObj()
    {
        isOwnSPItem = false;

        if (spRecoverObj)
        {
            return;
        }
		if(spRecoverObj == null)
		{
        	spRecoverObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_86RecoveryEP)) as GameObject;
		}

        SpriteLink link = spRecoverObj.GetComponent<SpriteLink>();
        SpriteText recoverTitle = link.GetSpriteText("title");

        LanguageManager.Instance().SetSpriteTextWithStringId(recoverTitle,
                                                             "static.recoverSp.title");
        SpriteText gotWayTip = link.GetSpriteText("getWayTip");
        LanguageManager.Instance().SetSpriteTextWithStringId(gotWayTip,
                                                             "static.recoverSp.gotWay");
        gotWayTip.gameObject.SetActiveRecursively(false);

        SpriteText freeRecoverInfo = link.GetSpriteText("freeRecoverInfo");
        freeRecoverInfo.gameObject.SetActiveRecursively(false);

        SpriteText freeTip = link.GetSpriteText("freeTip");
        freeTip.gameObject.SetActiveRecursively(false);

        UIButton freeOk = link.GetButton("freeOk");
        freeOk.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < Consts.SP_RECOVER_ITEMID.Length; i++)
        {
            SItemTemplate itemTmpl = ConfigInstance.Instance().GetItemTemplate(Consts.SP_RECOVER_ITEMID[i]);

            string iconObjString = string.Format("itemIcon{0:00}", i);
            PackedSprite iconObj = link.GetPackedSprite(iconObjString);

            string numberObjString = string.Format("itemNum{0:00}", i);
            SpriteText numberObj = link.GetSpriteText(numberObjString);

            string nameObjString = string.Format("itemName{0:00}", i);
            SpriteText nameObj = link.GetSpriteText(nameObjString);

            string btnObjString = string.Format("itemBtn{0:00}", i);
            UIButton btnObj = link.GetButton(btnObjString);
			
            iconObj.PlayAnim(0);
            iconObj.PauseAnim();
            iconObj.SetCurFrame(Int32.Parse(itemTmpl.strIcon) - 1);

            LanguageManager.Instance().SetSpriteTextWithStringId(nameObj, itemTmpl.strName);
            numberObj.Text = string.Empty + GetItemAmountByID(itemTmpl.dwItemId);
            if (GetItemAmountByID(itemTmpl.dwItemId) > 0)
            {
                isOwnSPItem = true;
            }

            EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOneItem);
            btnObj.Data = itemTmpl.dwItemId;
            btnObj.SetValueChangedDelegate(del);
        }

        SpriteText recoverTip = link.GetSpriteText("recoverTip");
        if (isOwnSPItem)
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverSp.withSp");
        }
        else
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverSp.withoutSp");
        }

        UIButton exitButton = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(spRecoverObj, exitButton);
    }

    public void ShowEpRecoverObj()
    {
        isOwnOneItem = false;

        if (epRecoverObj)
        {
            return;
        }
		if(epRecoverObj == null)
		{
        	epRecoverObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_86RecoveryEP)) as GameObject;
		}

        SpriteLink link = epRecoverObj.GetComponent<SpriteLink>();
        SpriteText recoverTitle = link.GetSpriteText("title");

        LanguageManager.Instance().SetSpriteTextWithStringId(recoverTitle,
                                                             "static.recoverEp.title");
        SpriteText gotWayTip = link.GetSpriteText("getWayTip");
        LanguageManager.Instance().SetSpriteTextWithStringId(gotWayTip,
                                                             "static.recoverEp.gotWay");

        SpriteText freeRecoverInfo = link.GetSpriteText("freeRecoverInfo");
        LanguageManager.Instance().SetSpriteTextWithStringId(freeRecoverInfo,
                                                             "static.recoverEp.freeText",
                                                             m_Prop.dwLeftEPRefillCount);

        // Free refills used today: at the daily cap the refill button is disabled. Otherwise the
        // price shown is for the next refill, count+1.
        SpriteText freeTip = link.GetSpriteText("freeTip");
        UIButton freeOk = link.GetButton("freeOk");
        if (m_Prop.dwLeftEPRefillCount >= ConfigInstance.Instance().TodayMaxEPRecoverTimes())
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(freeTip,
                                                                 "static.recoverEp.reachMax");
            freeOk.controlIsEnabled = false;
        }
        else
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(freeTip, "static.recoverEp.freeTip",
                ConfigInstance.Instance().GetEPRecoveryGemByTimes((int)m_Prop.dwLeftEPRefillCount + 1));
            freeOk.controlIsEnabled = true;

            EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickRecoverEp);
            freeOk.SetValueChangedDelegate(del);
        }

        for (int i = 0; i < Consts.EP_RECOVER_ITEMID.Length; i++)
        {
            SItemTemplate itemTmpl = ConfigInstance.Instance().GetItemTemplate(Consts.EP_RECOVER_ITEMID[i]);

            string iconObjString = string.Format("itemIcon{0:00}", i);
            PackedSprite iconObj = link.GetPackedSprite(iconObjString);

            string numberObjString = string.Format("itemNum{0:00}", i);
            SpriteText numberObj = link.GetSpriteText(numberObjString);

            string nameObjString = string.Format("itemName{0:00}", i);
            SpriteText nameObj = link.GetSpriteText(nameObjString);

            string btnObjString = string.Format("itemBtn{0:00}", i);
            UIButton btnObj = link.GetButton(btnObjString);
			
            iconObj.PlayAnim(0);
            iconObj.PauseAnim();
            iconObj.SetCurFrame(Int32.Parse(itemTmpl.strIcon) - 1);

            LanguageManager.Instance().SetSpriteTextWithStringId(nameObj, itemTmpl.strName);
            numberObj.Text = string.Empty + GetItemAmountByID(itemTmpl.dwItemId);

            if (GetItemAmountByID(itemTmpl.dwItemId) > 0)
            {
                isOwnOneItem = true;
            }

            EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickOneItem);
            btnObj.Data = itemTmpl.dwItemId;
            btnObj.SetValueChangedDelegate(del);
        }

        SpriteText recoverTip = link.GetSpriteText("recoverTip");
        if (isOwnOneItem)
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverEp.withEp");
        }
        else
        {
            LanguageManager.Instance()
                .SetSpriteTextWithStringId(recoverTip, "static.recoverEp.withoutEp");
        }

        // Asks the server for fresh daily counts. RefreshEPRecoverInfo redraws when the counts
        // arrive through SyncRoleData.
        PacketBuilder opb = new PacketBuilder();
        GMNetManager.Instance().SendData(opb.CGRefreshDailyCountReq(), opb.GetPacket());

        UIButton exitButton = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(epRecoverObj, exitButton);
    }

    public void RefreshEPRecoverInfo()
    {
        if (epRecoverObj == null)
        {
            return;
        }

        SpriteLink link = epRecoverObj.GetComponent<SpriteLink>();
        SpriteText freeRecoverInfo = link.GetSpriteText("freeRecoverInfo");
        LanguageManager.Instance().SetSpriteTextWithStringId(freeRecoverInfo,
                                                             "static.recoverEp.freeText",
                                                             m_Prop.dwLeftEPRefillCount);
        SpriteText freeTip = link.GetSpriteText("freeTip");
        // At the daily cap there is no next refill to price, as when the dialog opened.
        if (m_Prop.dwLeftEPRefillCount >= ConfigInstance.Instance().TodayMaxEPRecoverTimes())
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(freeTip, "static.recoverEp.reachMax");
            link.GetButton("freeOk").controlIsEnabled = false;
            return;
        }
        LanguageManager.Instance().SetSpriteTextWithStringId(freeTip, "static.recoverEp.freeTip",
            ConfigInstance.Instance().GetEPRecoveryGemByTimes((int)m_Prop.dwLeftEPRefillCount + 1));
    }

    public void OnClickRecoverEp(IUIObject sender)
    {
        object[] param = new object[1] { 
            ConfigInstance.Instance().GetEPRecoveryGemByTimes((int)m_Prop.dwLeftEPRefillCount + 1)
        };
        
        SecondModuleDialogManager.OnClickOKDelegate warningCb =
            new SecondModuleDialogManager.OnClickOKDelegate(OnConfirmRecoverEp);
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverEp.warning.title",
                                                              "static.recoverEp.warning.info",
                                                              ENModuleDialogType.ModuleDlg_Both,
                                                              warningCb,
                                                              null,
                                                              param);
    }

    public void OnConfirmRecoverEp()
    {
        PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGFreeEPRefillReq(), OPB.GetPacket());
    }

    public void RecvRecoverEPFree()
    {
        if (epRecoverObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
        }
    }

    /// <summary>
    /// Does nothing when none of the item is held; otherwise it asks the server to use one and
    /// closes the dialog.
    /// </summary>
    public void OnClickOneItem(IUIObject sender)
    {
        UIButton senderBtn = sender as UIButton;
        uint id = (uint)senderBtn.Data;
        if (GetItemAmountByID(id) <= 0)
        {
            return;
        }

        PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGItemUseReq(id), OPB.GetPacket());
        ModuleDialogManager.Instance().CloseDialog();
    }

    public void OnClickUseItemRecover(IUIObject sender)
    {
        ModuleDialogManager.Instance().CloseDialog();
        uint id = (uint)((IEZDragDrop)sender).Data;
        uint bind = Instance().GetItemBindedAmountByID(id);
        uint unbind = Instance().GetItemUnbindedAmountByID(id);
        if (bind + unbind <= 0)
        {
            return;
        }

        PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGItemUseReq(id), OPB.GetPacket());
    }
	
	public void OnClickBuyHP()
	{
		SecondModuleDialogManager.OnClickOKDelegate cb = new SecondModuleDialogManager.OnClickOKDelegate(OnClickBuyHPOK);
		string item = LanguageManager.Instance().GetTextById("static.HP");
		uint itemId = Consts.HPRECOVER_ITEMID;
        SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(itemId);
        uint price = itemTemplate.dwBuyPrice;
        object[] param = new object[2] { item, price };
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverTip", 
						"static.recoverInfo", ENModuleDialogType.ModuleDlg_Both, cb, null, param);
	}
	
    public void OnClickBuyHPOK()
    {
        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();

        // Sends nothing when the player's gems are below the per-refill cost. Both dialogs are
        // already closed at that point.
        if (ConfigInstance.Instance().GetConsts.HPPerGem > Money)
        {
            return;
        }

        // Quick refill type 1 is HP; OnClickBuySPOK sends 2 for SP.
        byte type = 1;
        PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGQuickRefillReq(type), OPB.GetPacket());
    }
	
	public void OnClickBuySP()
	{
		SecondModuleDialogManager.OnClickOKDelegate cb = new SecondModuleDialogManager.OnClickOKDelegate(OnClickBuySPOK);
		string item = LanguageManager.Instance().GetTextById("static.SP");
		uint itemId = Consts.SPRECOVER_ITEMID;
        SItemTemplate itemTemplate = ConfigInstance.Instance().GetItemTemplate(itemId);
        uint price = itemTemplate.dwBuyPrice;
        object[] param = new object[2] { item, price };
        SecondModuleDialogManager.Instance().ShowModuleDialog("static.recoverTip", 
					"static.recoverInfo", ENModuleDialogType.ModuleDlg_Both, cb, null, param);
	}
	
    public void OnClickBuySPOK()
    {
        SecondModuleDialogManager.Instance().CloseDialog();
        ModuleDialogManager.Instance().CloseDialog();

        if (ConfigInstance.Instance().GetConsts.SPPerGem > Money)
        {
            return;
        }

        byte type = 2;
        PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGQuickRefillReq(type), OPB.GetPacket());
    }

    public void OnClickRechargeBtn()
    {
        // Any open module dialog is closed first, so the store can take its place.
        if (hpRecoverObj || spRecoverObj || epRecoverObj || goldChargeObj || changeIconByGemObj || propertyObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
        }
		
		GameObject target = null;
        if (Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android)
        {
            target = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store_DL) as GameObject;
        }
        else
        {
            target = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;
        }
		
		GameObject targetGO = MoveManager.Instance().PushShowObj(gemRechargeBtn, target);
        if (targetGO == null)
        {
            return;
        }

        RadioButtonTab rbt = targetGO.GetComponentInChildren<RadioButtonTab>();
        rbt.defaultSelect = 1;
    }
	
	//gold
	public void OnClickGoldBtn()
	{
		goldChargeObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_94BuyGold)) as GameObject;
		RefreshGoldChargeInfo();
		
        SpriteLink link = goldChargeObj.GetComponent<SpriteLink>();
        UIButton exitButton = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(goldChargeObj, exitButton);
		
	}
	
	public void OnClickBuyProperty()
	{
		propertyObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_98BuyProperty)) as GameObject;
		RefreshPropertyInfo();
        SpriteLink link = propertyObj.GetComponent<SpriteLink>();
        UIButton exitButton = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(propertyObj, exitButton);		
	}
	
	/// <summary>
	/// The button's data holds today's purchase count, and the price looked up is for purchase
	/// count+1.
	/// </summary>
	private void OnClickBuyGoldBtn(IUIObject sender)
	{
		int times = (int)((IEZDragDrop)sender).Data;
		SGoldChargeTemplate goldCharge = ConfigInstance.Instance().GetGoldChargeByTimes(times + 1);
		if(goldCharge == null)
		{
			Debug.LogError("Gold charge template not got. Today times: " + times);
			return;
		}
		object[] param2 = new object[2] { goldCharge.chargeGold, goldCharge.needGem};
		SecondModuleDialogManager.OnClickOKDelegate warningCb =
			new SecondModuleDialogManager.OnClickOKDelegate(OnConfirmBuyGold);
		SecondModuleDialogManager.Instance().ShowModuleDialog("static.buyGold.warning.title", 
			"static.buyGold.warning.info", ENModuleDialogType.ModuleDlg_Both, warningCb, null, param2);
	}
	
	public void OnConfirmBuyGold()
	{
		PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGBuyGoldReq(), OPB.GetPacket());
	}

	/// <summary>
	/// Redraws the gold purchase dialog after each count change. At the daily cap, buying is
	/// disabled and the gem cost shows 0.
	/// </summary>
	public void RefreshGoldChargeInfo()
	{
		if(goldChargeObj == null)
		{
			return;
		}
		
		int times = m_Prop.byBuyGoldTimes;
		
        SpriteLink link = goldChargeObj.GetComponent<SpriteLink>();
        SpriteText infoSprite = link.GetSpriteText("info");
        SpriteText needGemSprite = link.GetSpriteText("needGem");
        SpriteText todayTimesSprite = link.GetSpriteText("todayTimes");
        string timesString = string.Empty + times + "/" + ConfigInstance.Instance().TodayMaxGoldChargeTimes();
        todayTimesSprite.Text = timesString;
        UIButton buyButton = link.GetButton("buyBtn");
        UIButton exitBtn = link.GetButton("exitBtn");
        UIButton rechargeBtn = link.GetButton("rechargeBtn");
		
		if(times >= ConfigInstance.Instance().TodayMaxGoldChargeTimes())
		{
			LanguageManager.Instance().SetSpriteTextWithStringId(infoSprite, "static.buyGold.maxTimes");
			needGemSprite.Text = "0";
			buyButton.controlIsEnabled = false;
			rechargeBtn.transform.localScale = Vector3.zero;
			return;
		}
		
		SGoldChargeTemplate goldCharge = ConfigInstance.Instance().GetGoldChargeByTimes(times + 1);
		if(goldCharge == null)
		{
			Debug.LogError("Gold charge template not got. Today times: " + times);
			return;
		}
		
		object[] param = new object[2] { goldCharge.chargeGold, goldCharge.needGem};
		LanguageManager.Instance().SetSpriteTextWithStringId(infoSprite, "static.buyGold.buyGoldInfo", param);
		needGemSprite.Text = string.Empty + goldCharge.needGem;
		rechargeBtn.transform.localScale = Vector3.zero;
		if(goldCharge.needGem > Instance().Money)
		{
			buyButton.controlIsEnabled = false;
		}
		else
		{
			buyButton.controlIsEnabled = true;
			EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickBuyGoldBtn);
			buyButton.SetValueChangedDelegate(del);
			buyButton.data = times;
		}		
	}
	
	public void OnClickBuyPropertyOk()
	{
		PacketBuilder OPB = new PacketBuilder();
        GMNetManager.Instance().SendData(OPB.CGBuyPointsReq(), OPB.GetPacket());
	}
	
	/// <summary>
	/// Prices the next point purchase, byBuyPointTimes+1. When gems are short, a recharge button
	/// replaces the buy action.
	/// </summary>
	public void RefreshPropertyInfo()
	{
		if(propertyObj == null)
		{
			return;
		}
		
		int times = m_Prop.byBuyPointTimes + 1;
		SPropertyTemplate property = ConfigInstance.Instance().GetPropertyByTimes(times);
		uint points = property.points;
		uint needGem = property.prices;
		
        SpriteLink link = propertyObj.GetComponent<SpriteLink>();
        SpriteText infoSprite = link.GetSpriteText("info");
		object[] param = new object[2] { points, needGem};
		LanguageManager.Instance().SetSpriteTextWithStringId(infoSprite, "static.buyProperty.info", param);
		
		SpriteText needGemSprite = link.GetSpriteText("needGem");
		needGemSprite.Text = string.Empty + needGem;
		
        UIButton buyButton = link.GetButton("buyBtn");
        UIButton exitBtn = link.GetButton("exitBtn");
        gemRechargeBtn = link.GetButton("rechargeBtn");
		
		SpriteText notEnougthSprite = link.GetSpriteText("notEnough");
		notEnougthSprite.transform.localScale = Vector3.zero;		
		gemRechargeBtn.transform.localScale = Vector3.zero;
		if(needGem > Instance().Money)
		{
			notEnougthSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			gemRechargeBtn.transform.localScale = Vector3.one;
			gemRechargeBtn.scriptWithMethodToInvoke = this;
			gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";
			buyButton.controlIsEnabled = false;		
		}
		else
		{
			buyButton.controlIsEnabled = true;
			buyButton.scriptWithMethodToInvoke = this;
			buyButton.methodToInvoke = "OnClickBuyPropertyOk";
		}
	}
	
	public void RecvBuyGoldAck()
	{
		if(goldChargeObj)
		{
			ModuleDialogManager.Instance().CloseDialog();
		}
	}
	
	public void RecvBuyPropertyAck()
	{
		if(propertyObj)
		{
			ModuleDialogManager.Instance().CloseDialog();
		}
	}
	
    private void OnHeadIconLoaded(Material material, object obj)
    {
        if (obj == null)
        {
            return;
        }

        Utility.DebugStr("On load head material!!!!!!!!!");
        PackedSprite head = obj as PackedSprite;
        if (null != head)
        {
			head.SetMaterial(material);
            head.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
        }
    }

    public void ClearData()
    {
    }

    /// <summary>
    /// Stores the server snapshot. A first play at level 1, outside help, starts the level 1 help
    /// trigger instead of building the menu directly.
    /// </summary>
    public void SetRoleInfo(RoleInfo info, RoleProp prop)
    {
        m_Info = info;
        m_Prop = prop;
		
		expEndTimeStamp = m_Prop.dwExpEndTimeStamp;
		expRate = m_Prop.wExpRate;

        bool isNewbieGuide = false;
        if (isNewbieGuide)
        {
            GMNetManager.Instance().isFirstPlay = true;
        }

        if (Level == 1)
        {
            if ((GMNetManager.Instance().isFirstPlay && !HelpManager.Instance().IsInHelp())
                 || isNewbieGuide)
            {
                HelpModuleTriggerCondition triCondition = new HelpModuleTriggerCondition();
                triCondition.condType = HelpModuleTriggerConditionType.Cond_Level;
                triCondition.condValue = 1;
                HelpManager.Instance().OnModuleTrigger(triCondition);
            }
            else
            {
                OnPrepareComplete();
            }
        }
        else
        {
            OnPrepareComplete();
        }
    }

    /// <summary>
    /// Applies a batch of (id, value) updates. Ids with setters also redraw their widgets; unknown
    /// ids are ignored. Every open panel is then refreshed once.
    /// </summary>
    public void SyncRoleData(GC_ROLEDATA_SYNC Data)
    {
        for (int i = 0; i < Data.byDwordCount; i++)
        {
            int num = Data.stRoleDatas[i].byDataId;
            switch (num)
            {
                case 1:     // HP
                    HP = Data.stRoleDatas[i].dwValue;
                    break;
                case 2:     // HPMax
                    HPMax = Data.stRoleDatas[i].dwValue;
                    break;
                case 4:     // SP
                    SP = Data.stRoleDatas[i].dwValue;
                    break;
                case 5:     // SPMax
                    SPMax = Data.stRoleDatas[i].dwValue;
                    break;
                case 7:     // EP
                    EP = Data.stRoleDatas[i].dwValue;
                    break;
                case 8:     // EPMax
                    EPMax = Data.stRoleDatas[i].dwValue;
                    break;
                case 100:   // wLevel
                    Level = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 102:   // Money
                    Money = Data.stRoleDatas[i].dwValue;
                    break;
                case 200:   // AP
                    m_Info.dwPropAP = Data.stRoleDatas[i].dwValue;
                    break;
                case 201:   // DP
                    m_Info.dwPropDP = Data.stRoleDatas[i].dwValue;
                    break;
                case 210:
                    m_Prop.wSkillAntiAP = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 211:
                    m_Prop.wSkillAntiDP = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 212:
                    m_Prop.wSkillAPRate = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
				case 213:
                    m_Prop.wSkillDPRate = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 110:
                    m_Prop.wMaxHireCnt = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 202:
                    m_Prop.dwMercenaryAP = Data.stRoleDatas[i].dwValue;
                    break;
                case 203:
                    m_Prop.dwMercenaryDP = Data.stRoleDatas[i].dwValue;
                    break;
                case 103:   // Force
                    m_Prop.dwForce = Data.stRoleDatas[i].dwValue;
                    break;
                case 106:
                    m_Info.dwWins = Data.stRoleDatas[i].dwValue;
                    break;
                case 107:
                    m_Info.dwFails = Data.stRoleDatas[i].dwValue;
                    break;
                case 104:   // Exp
                    Exp = Data.stRoleDatas[i].dwValue;
                    break;
                case 50:
                    m_Prop.dwPoints = Data.stRoleDatas[i].dwValue;
					
					// Points are unsigned, so this means zero points: the flash is removed.
					if(m_Prop.dwPoints <= 0)
					{
						AnimAttacher.Instance().RemoveChildGO(roleBtn.gameObject);						
					}
					else
					{					
					GameObject animRoot3 = AnimAttacher.Instance().AddChildGO(roleBtn.gameObject,
							                                 Consts.EffectPrefabPath + Consts.Effect_02RoleFlash,
	                                                         new Vector3(0, 0, -12), new Quaternion(0, 0, 0, 0));
					animRoot3.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
					}
                    break;
                case 208:
                    m_Prop.wGuildCritical = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 209:
                    m_Prop.wGuildMiss = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 204:
                    m_Info.dwEquipAP = Data.stRoleDatas[i].dwValue;
                    break;
                case 205:
                    m_Info.dwEquipDP = Data.stRoleDatas[i].dwValue;
                    break;
                case 51:
                    m_Prop.qwMaxDeposit = Data.stRoleDatas[i].dwValue;
                    break;
                case 60:
                    {
                        uint taskId = Data.stRoleDatas[i].dwValue;
                        // A new quest task resets its progress counter.
                        m_Prop.byQuestTaskId = (byte)taskId;
                        m_Prop.dwQuestTaskParm = 0;
                        break;
                    }
                case 61:
                    m_Prop.dwQuestTaskParm = Data.stRoleDatas[i].dwValue;
                    break;
                case 113:
                    m_Prop.dwMasterId = Data.stRoleDatas[i].dwValue;
                    break;
                case 115:
                    m_Info.dwWantedCount = Data.stRoleDatas[i].dwValue;
                    break;
                case 117:
                    m_Prop.byDailyBeWantedCount = (byte)Data.stRoleDatas[i].dwValue;
                    break;
                case 116:
                    m_Prop.byDailyIssueWantedCount = (byte)Data.stRoleDatas[i].dwValue;
                    break;
                case 74:
                    m_Prop.wHPRecoverRate = (ushort)Data.stRoleDatas[i].dwValue;
                    if (m_Prop.wHPRecoverRate == 0)
                    {
                        m_Prop.wHPRecoverRate = 1;
                    }
                    break;
                case 70:
                    m_Prop.wSPRecoverRate = (ushort)Data.stRoleDatas[i].dwValue;
                    if (m_Prop.wSPRecoverRate == 0)
                    {
                        m_Prop.wSPRecoverRate = 1;
                    }
                    break;
                case 72:
                    m_Prop.wEPRecoverRate = (ushort)Data.stRoleDatas[i].dwValue;
                    if (m_Prop.wEPRecoverRate == 0)
                    {
                        m_Prop.wEPRecoverRate = 1;
                    }
                    break;
                case 75:
                    HPEndTimeStamp = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 71:
                    SPEndTimeStamp = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 73:
                    EPEndTimeStamp = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 3:
                    HPRecoverTime = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 6:
                    SPRecoverTime = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 9:
                    EPRecoverTime = (int)Data.stRoleDatas[i].dwValue;
                    break;
                case 220:
                    GuildId = Data.stRoleDatas[i].dwValue;
                    break;
                case 221:
                    // Rates of 0 and 1 both mean no bonus.
                    if (Data.stRoleDatas[i].dwValue <= 1)
                    {
                        expRate = 1;
                    }
                    else
                    {
                        expRate = Data.stRoleDatas[i].dwValue;
                    }
                    break;
                case 222:
                    expEndTimeStamp = Data.stRoleDatas[i].dwValue;
                    break;
                case 214:
                    m_Prop.wSkillHemophagia = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 215:
                    m_Prop.wSkillAbsorb = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 216:
                    m_Prop.wSkillEnthusiasm = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 217:
                    m_Prop.wSkillFeedback = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 218:
                    m_Prop.wSkillContinue = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 219:
                    m_Prop.wSkillDamageAvoid = (ushort)Data.stRoleDatas[i].dwValue;
                    break;
                case 224:
                    m_Prop.dwGlory = Data.stRoleDatas[i].dwValue;
                    break;
                case 225:
                    m_Prop.dwDailyGlory = Data.stRoleDatas[i].dwValue;
                    break;
				case 227:
					m_Prop.dwLeftEPRefillCount = Data.stRoleDatas[i].dwValue;
					RefreshEPRecoverInfo();
					break;
				case 232:
					m_Prop.byBuyGoldTimes = (byte)Data.stRoleDatas[i].dwValue;
					RefreshGoldChargeInfo();
					break;
				case 233:
					m_Prop.byFlags = (byte)Data.stRoleDatas[i].dwValue;
					Debug.Log("Flag sync: " + m_Prop.byFlags);
					break;
				case 234:
					m_Prop.byBuyPointTimes = (byte)Data.stRoleDatas[i].dwValue;
					break;
                default:
                    break;
            }
        }

        if (StatusPanel.Instance() != null)
        {
            StatusPanel.Instance().Refresh();
        }

        OtherPlayerMgr.Instance().Refresh();

        if (StorePanel.Instance() != null)
        {
            StorePanel.Instance().Refresh();
        }

        if (EquipPanel.Instance() != null)
        {
            EquipPanel.Instance().Refresh();
        }

        if (ChallengePanel.Instance() != null)
        {
            ChallengePanel.Instance().Refresh();
        }

        if (WantedPanel.Instance() != null)
        {
            WantedPanel.Instance().Refresh();
        }

        if (ArenaContainer.Instance() != null)
        {
            (ArenaContainer.Instance() as ArenaContainer).Refresh();
        }

        if (MercenaryPanel.Instance() != null)
        {
            MercenaryPanel.Instance().Refresh();
        }

        if (QuestsPanel.Instance() != null)
        {
            QuestsPanel.Instance().Refresh();
        }

        if (DailyTaskContainer.Instance() != null)
        {
            (DailyTaskContainer.Instance() as DailyTaskContainer).Refresh();
        }

        if (ForgePanel.Instance() != null)
        {
            (ForgePanel.Instance() as ForgePanel).Refresh();
        }

        if (HonorPanel.Instance() != null)
        {
            HonorPanel.Instance().Refresh();
        }
		
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            int id = (Consts.PUSH_TAG_PROP << 8) ^ Consts.PUSH_SUBTAG_EP;
            if (m_Prop.dwEP < m_Prop.dwEPMax)
            {
                // Seconds until EP is full: the current partial tick, plus the ticks still needed
                // times the tick length. For example, 30 missing at 5 per tick is 6 ticks; at 300
                // s each that is 1800 s plus the current countdown.
                int time = m_nEPRecoverTime + (int)(1.0f * (m_Prop.dwEPMax - m_Prop.dwEP)
                    / (uint)(ConfigInstance.Instance().GetConsts.EPRecoveryPoints * m_Prop.wEPRecoverRate)
                    * ConfigInstance.Instance().GetConsts.EPRecoveryTime);
                // Cancelling first keeps only one pending notification for this id.
                NativeInterface.CancelLocalPush_Wrapper(id);
                NativeInterface.LaunchLocalPush_Wrapper(id, time, LanguageManager.Instance().GetTextById("push.alert.ep"));
            }
            else
            {
                NativeInterface.CancelLocalPush_Wrapper(id);
            }
        }
    }

    public void SyncRoleQWData(GC_ROLEQWDATA_SYNC Data)
    {
        Gold = Data.qwGold;
        m_Info.qwHirePrice = Data.qwPrice;

        if (StatusPanel.Instance() != null)
        {
            StatusPanel.Instance().Refresh();
        }
    }
	
    public void OnChangeNameImage(string nickName, string image)
    {
        m_RoleName = nickName;
        if (StatusPanel.Instance())
            StatusPanel.Instance().Refresh();
        Debug.Log("Old image: " + Utility.BytesToString(Image)
                  + ". New image: " + image);
        Image = Utility.StringToBytes(image);
    }

    /// <summary>
    /// Replaces the equipment table. Usage counts start at zero and are then recomputed by
    /// CalculateEquip.
    /// </summary>
    public void SetEquip(GC_EQUIPS_ACK Data)
    {
        m_Equips.Clear();
        for (int i = 0; i < Data.wCount; i++)
        {
            EquipInfo equipInfo = Data.stEquips[i];
            equipInfo.dwInuse = 0;
            m_Equips[Data.stEquips[i].dwTemplateId] = equipInfo;
        }

        CalculateEquip();
        m_State = HeroState.HeroState_GotEquips;
    }

    public uint GetEquipAmountByID(uint equipId)
    {
        if (m_Equips.Contains(equipId))
        {
            EquipInfo info = m_Equips[equipId] as EquipInfo;
            return info.dwBindedAmount + info.dwUnbindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public uint GetEquipBindedAmountByID(uint equipId)
    {
        if (m_Equips.Contains(equipId))
        {
            EquipInfo info = m_Equips[equipId] as EquipInfo;
            return info.dwBindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public uint GetEquipUnbindedAmountByID(uint equipId)
    {
        if (m_Equips.Contains(equipId))
        {
            EquipInfo info = m_Equips[equipId] as EquipInfo;
            return info.dwUnbindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public uint GetEquipInUseByID(uint equipId)
    {
        if (m_Equips.Contains(equipId))
        {
            return (m_Equips[equipId] as EquipInfo).dwInuse;
        }

        return 0;
    }
	
	public uint GetInUseArmsCount()
	{
		uint count = 0;
		
		Hashtable arms = Arms;
		foreach(EquipInfo arm in arms.Values)
		{
			count += arm.dwInuse;
		}
		
		return count;
	}
	
	public uint GetInUseArmorsCount()
	{
		uint count = 0;
		
		Hashtable armors = Armors;
		foreach(EquipInfo armor in armors.Values)
		{
			count += armor.dwInuse;
		}
		
		return count;
	}
	
	public EquipBuildState[] Forgings
	{
		get{return m_Prop.stEquipBuildSlots;}
	}

    public Hashtable Equips
    {
        get { return m_Equips; }
    }

    /// <summary>
    /// Builds a new table of weapons on each call; changes to the result do not touch m_Equips.
    /// </summary>
    public Hashtable Arms
    {
        get
        {
            Hashtable arms = new Hashtable();
            foreach (EquipInfo info in m_Equips.Values)
            {
                SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(info.dwTemplateId);
                if (equip == null)
                {
                    Debug.LogError("Equip config not found: " + info.dwTemplateId);
                }

                if (equip.byType == (byte)EquipType.EquipType_Weapon)
                {
                    arms[info.dwTemplateId] = info;
                }
            }

            return arms;
        }
    }

    public Hashtable Armors
    {
        get
        {
            Hashtable armors = new Hashtable();
            foreach (EquipInfo info in m_Equips.Values)
            {
                SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(info.dwTemplateId);
                if (equip.byType == (byte)EquipType.EquipType_Clothes)
                {
                    armors[info.dwTemplateId] = info;
                }
            }

            return armors;
        }
    }

    private void AddEquip(uint equipId, uint bindAmount, uint unbindAmount)
    {
        EquipInfo info = new EquipInfo();
        info.dwTemplateId = equipId;
        info.dwBindedAmount = bindAmount;
        info.dwUnbindedAmount = unbindAmount;
        m_Equips[equipId] = info;
    }

    /// <summary>
    /// Only equipment already held is updated; a total of zero removes the entry. Usage is
    /// recomputed after each change.
    /// </summary>
    public void RefreshEquip(uint dwEquipId, uint bindedAmount, uint unbindedAmount)
    {
        uint newAmount = bindedAmount + unbindedAmount;

        if (m_Equips.Contains(dwEquipId))
        {
            if (newAmount == 0)
            {
                m_Equips.Remove(dwEquipId);
            }
            else
            {
                EquipInfo info = m_Equips[dwEquipId] as EquipInfo;
                info.dwBindedAmount = bindedAmount;
                info.dwUnbindedAmount = unbindedAmount;
                info.dwInuse = 0;
            }

            CalculateEquip();

            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(dwEquipId);
            if (equip.byType == (byte)EquipType.EquipType_Weapon)
            {
                if ((ArmContainer.Instance() as ArmContainer) != null)
                {
                    (ArmContainer.Instance() as ArmContainer).RefreshEquip(dwEquipId);
                }
                else if ((StoreArmContainer.Instance() as StoreArmContainer) != null)
                {
                    (StoreArmContainer.Instance() as StoreArmContainer).RefreshEquip();
                }
            }
            else
            {
                if ((ArmorContainer.Instance() as ArmorContainer) != null)
                {
                    (ArmorContainer.Instance() as ArmorContainer).RefreshEquip(dwEquipId);
                }
                else if ((StoreArmorContainer.Instance() as StoreArmorContainer) != null)
                {
                    (StoreArmorContainer.Instance() as StoreArmorContainer).RefreshEquip();
                }
            }
        }
    }

    public void RefreshAllEquips()
    {
        CalculateEquip();

        if ((ArmContainer.Instance() as ArmContainer) != null)
        {
            (ArmContainer.Instance() as ArmContainer).RefreshEquips();
        }
        else if ((StoreArmContainer.Instance() as StoreArmContainer) != null)
        {
            (StoreArmContainer.Instance() as StoreArmContainer).RefreshEquip();
        }

        if ((ArmorContainer.Instance() as ArmorContainer) != null)
        {
            (ArmorContainer.Instance() as ArmorContainer).RefreshEquips();
        }
        else if ((StoreArmorContainer.Instance() as StoreArmorContainer) != null)
        {
            (StoreArmorContainer.Instance() as StoreArmorContainer).RefreshEquip();
        }
    }

    /// <summary>
    /// Allots the force count to the sorted weapons first, then, separately, to the sorted armour.
    /// Items above the player's level are skipped. For example, force 10 with weapons held in
    /// amounts 6 and 7 gives 6 and 4 in use.
    /// </summary>
    private void CalculateEquip()
    {
        ArrayList arms = new ArrayList();
        foreach (EquipInfo equip in Arms.Values)
        {
            arms.Add(equip);
        }
        arms.Sort(new ArmComparer());

        ArrayList armors = new ArrayList();
        foreach (EquipInfo equip in Armors.Values)
        {
            armors.Add(equip);
        }
        armors.Sort(new ArmorComparer());

        uint ap = 0;
        uint dp = 0; 
        int OriginNum = (int)m_Prop.dwForce;
        int i = 0;

        for (i = 0; i < arms.Count; i++)
        {
            EquipInfo info = arms[i] as EquipInfo;
            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(info.dwTemplateId);
            if (equip.wUnlockLevel > Level)
            {
                continue;
            }
            uint amount = info.dwBindedAmount + info.dwUnbindedAmount;
            if (amount <= OriginNum)
            {
                info.dwInuse = amount;
                ap += equip.dwAP * info.dwInuse;
                dp += equip.dwDP * info.dwInuse;
                OriginNum -= (int)info.dwInuse;
            }
            else
            {
                info.dwInuse = (uint)OriginNum;
                ap += equip.dwAP * info.dwInuse;
                dp += equip.dwDP * info.dwInuse;
                OriginNum -= (int)info.dwInuse;
            }
        }

        OriginNum = (int)m_Prop.dwForce;
        for (i = 0; i < armors.Count; i++)
        {
            EquipInfo info = armors[i] as EquipInfo;
            SEquipTemplate equip = ConfigInstance.Instance().GetEquipTemplate(info.dwTemplateId);
            if (equip.wUnlockLevel > Level)
            {
                continue;
            }
            uint amount = info.dwBindedAmount + info.dwUnbindedAmount;
            if (amount <= OriginNum)
            {
                info.dwInuse = amount;
                ap += equip.dwAP * info.dwInuse;
                dp += equip.dwDP * info.dwInuse;
                OriginNum -= (int)info.dwInuse;
            }
            else
            {
                info.dwInuse = (uint)OriginNum;
                ap += equip.dwAP * info.dwInuse;
                dp += equip.dwDP * info.dwInuse;
                OriginNum -= (int)info.dwInuse;
            }
        }
    }

    /// <summary>
    /// Creates a blank skill for each template matching the character's race. SetSkills later fills
    /// in levels only for these ids.
    /// </summary>
    public void PresetSkills()
    {
        foreach (Skill skill in m_Skills.Values)
        {
            Destroy(skill);
        }

        m_Skills.Clear();

        Hashtable skills = ConfigInstance.Instance().AllSkills;
        foreach (DictionaryEntry entry in skills)
        {
            SSkillTemplate skillTmpl = entry.Value as SSkillTemplate;
            if (skillTmpl.byJob != Instance().m_Info.byRace)
            {
                continue;
            }

            Skill tmpSkill = Skill.CreateNewSkill();
            SkillInfo info = new SkillInfo();
            info.dwSkillId = skillTmpl.dwSkillId;
            info.dwDoneCount = 0;
            info.wCurLayer = 0;
            tmpSkill.SetInfo(info);
            m_Skills[skillTmpl.dwSkillId] = tmpSkill;
        }
    }

    public void SetSkills(GC_SKILLS_ACK Data)
    {
        for (int i = 0; i < Data.byCount; i++)
        {
            SkillInfo info = Data.stSkills[i];
            if (m_Skills.Contains(info.dwSkillId))
            {
                Skill skill = m_Skills[info.dwSkillId] as Skill;
                skill.SkillLevel = info.wCurLayer;
                skill.SkillNowDo = info.dwDoneCount;
            }
            else
            {
                Utility.DebugStr("SkillId not found: " + info.dwSkillId + ". Check job or sth else.");
            }
        }

        m_State = HeroState.HeroState_GotSkills;
    }

    public Hashtable Skills
    {
        get { return m_Skills; }
    }

    public void RefreshSkill(uint dwSkillId, uint wLayer, uint dwCount)
    {
        Skill skill = m_Skills[dwSkillId] as Skill;
        skill.SkillLevel = wLayer;
        skill.SkillNowDo = dwCount;
        skill.RefreshShowInfo();
    }

    public void SetItem(GC_ITEMS_ACK Data)
    {
        m_Items.Clear();
        for (int i = 0; i < Data.wCount; i++)
        {
            m_Items[Data.stItems[i].dwItemId] = Data.stItems[i];
        }

        m_State = HeroState.HeroState_GotItems;
    }

    public uint GetItemAmountByID(uint itemId)
    {
        if (m_Items.Contains(itemId))
        {
            ItemInfo info = m_Items[itemId] as ItemInfo;
            return info.dwBindedAmount + info.dwUnbindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public uint GetItemBindedAmountByID(uint itemId)
    {
        if (m_Items.Contains(itemId))
        {
            ItemInfo info = m_Items[itemId] as ItemInfo;
            return info.dwBindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public uint GetItemUnbindedAmountByID(uint itemId)
    {
        if (m_Items.Contains(itemId))
        {
            ItemInfo info = m_Items[itemId] as ItemInfo;
            return info.dwUnbindedAmount;
        }
        else
        {
            return 0;
        }
    }

    public Hashtable Items
    {
        get { return m_Items; }
    }

    private void AddItem(uint dwItemId, uint bindedAmount, uint unbindedAmount)
    {
        ItemInfo info = new ItemInfo();
        info.dwItemId = dwItemId;
        info.dwBindedAmount = bindedAmount;
        info.dwUnbindedAmount = unbindedAmount;
        m_Items[dwItemId] = info;
    }

    /// <summary>
    /// Items are added, updated or removed. Equipment goes through AddEquip and RefreshEquip, so a
    /// new entry is created before its counts are applied.
    /// </summary>
    public void RefreshItem(uint dwItemId, uint bindedAmount, uint unbindedAmount)
    {
		if(dwItemId == 50000 || dwItemId == 50001)
		{
			return;
		}
			
        uint newAmount = bindedAmount + unbindedAmount;
		
        if (Consts.IsItem(dwItemId))
        {
            if (m_Items.Contains(dwItemId))
            {
                if (newAmount == 0)
                {
                    m_Items.Remove(dwItemId);
                }
                else
                {
                    ItemInfo info = m_Items[dwItemId] as ItemInfo;
                    info.dwBindedAmount = bindedAmount;
                    info.dwUnbindedAmount = unbindedAmount;
                }
            }
            else
            {
                // New item
                AddItem(dwItemId, bindedAmount, unbindedAmount);
            }

            if ((ItemContainer.Instance() as ItemContainer) != null)
            {
                (ItemContainer.Instance() as ItemContainer).RefreshItem(dwItemId);
            }

            if ((ItemShop.Instance() as ItemShop) != null)
            {
                (ItemShop.Instance() as ItemShop).RefreshItem(dwItemId);
            }

            if ((WorldChatContainer.Instance() as WorldChatContainer) != null)
            {
                (WorldChatContainer.Instance() as WorldChatContainer).Refresh();
            }
			
			//check ep recover item has or not
			if(epRecoverObj)
			{
				SpriteLink link = epRecoverObj.GetComponent<SpriteLink>();
				SpriteText recoverTip = link.GetSpriteText("recoverTip");
				bool isHave = false;
				for(int i=0;i<Consts.EP_RECOVER_ITEMID.Length;i++)
				{
					if(dwItemId == Consts.EP_RECOVER_ITEMID[i])
					{
						string numberObjString = string.Format("itemNum{0:00}", i);
            			SpriteText numberObj = link.GetSpriteText(numberObjString);
						numberObj.Text = string.Empty + newAmount;
					}
					if(GetItemAmountByID(Consts.EP_RECOVER_ITEMID[i]) > 0)
					{
						isHave = true;
					}
				}
				
				if(!isHave)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(recoverTip, "static.recoverEp.withoutEp");
				}
				else
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(recoverTip, "static.recoverEp.withEp"); 
				}
				
			}
        }
        else if (Consts.IsEquip(dwItemId))
        {
            if (!m_Equips.Contains(dwItemId))
            {
                AddEquip(dwItemId, bindedAmount, unbindedAmount);
            }

            RefreshEquip(dwItemId, bindedAmount, unbindedAmount);

            if (QuestsPanel.Instance() != null)
            {
                QuestsPanel.Instance().Refresh();
            }

            if ((ArmContainer.Instance() as ArmContainer) != null)
            {
                (ArmContainer.Instance() as ArmContainer).Refresh();
            }

            if ((ArmorContainer.Instance() as ArmorContainer) != null)
            {
                (ArmorContainer.Instance() as ArmorContainer).Refresh();
            }

            if ((ForgePanel.Instance() as ForgePanel) != null)
            {
                (ForgePanel.Instance() as ForgePanel).Refresh();
            }
        }

        if ((HonorShop.Instance() as HonorShop) != null)
        {
            (HonorShop.Instance() as HonorShop).RefreshItem(dwItemId);
        }
    }

    /// <summary>
    /// Reward amounts go to the bound count, AddUnbindItemOrEquip adds to the unbound count, and
    /// the other count is carried over.
    /// </summary>
    public void AddRewardItemOrEquip(uint id, uint count)
    {
        RefreshItem(id, GetItemOrEquipBindedCountById(id) + count, GetItemOrEquipUnbindedCountById(id));
    }

    public void AddUnbindItemOrEquip(uint id, uint count)
    {
        RefreshItem(id, GetItemOrEquipBindedCountById(id), GetItemOrEquipUnbindedCountById(id) + count);
    }
    
    public uint GetItemOrEquipUnbindedCountById(uint id)
    {
        if (Consts.IsItem(id))
        {
            return GetItemUnbindedAmountByID(id);
        }
        else if (Consts.IsEquip(id))
        {
            return GetEquipUnbindedAmountByID(id);
        }

        return 0;
    }

    public uint GetItemOrEquipBindedCountById(uint id)
    {
        if (Consts.IsItem(id))
        {
            return GetItemBindedAmountByID(id);
        }
        else if (Consts.IsEquip(id))
        {
            return GetEquipBindedAmountByID(id);
        }

        return 0;
    }

    public ArrayList MercArray
    {
        get
        {
            ArrayList temparray = new ArrayList();

            foreach (uint roleId in m_Mercenaries.Keys)
            {
                temparray.Add(roleId);
            }
            return temparray;
        }
    }

    public Hashtable Mercenaries
    {
        get { return m_Mercenaries; }
    }

    public void SetMercenaries(GC_MERCENARYS_MY_LIST_ACK Data)
    {
        m_Mercenaries.Clear();
        for (int i = 0; i < Data.byCount; i++)
        {
            m_Mercenaries.Add(Data.stMercenaries[i].dwRoleId, Data.stMercenaries[i].dwHireTime);
        }
		
		if(MyMercenaryContainer.Instance() != null)
		{
			(MyMercenaryContainer.Instance() as MyMercenaryContainer).ShowMercenariesInfo();
		}
    }
	
	public void AddMaxMercenary(GC_ADD_MAX_MERCENARY_ACK Data)
	{
		if(Data.dwErrCode != 0)
		{
			Utility.DebugStr("Error code: " + Data.dwErrCode);
            ErrorDialogManager.Instance().ShowErrorDialog(Data.dwErrCode);
			return;
		}
        if (MercenaryPanel.Instance())
        {
            MercenaryPanel.Instance().RefreshShowInfo();
        }
	}

    public void AddMercenary(uint roleId, uint hireTime)
    {
        if (!m_Mercenaries.Contains(roleId))
        {
            m_Mercenaries[roleId] = hireTime;
        }
    }

    public void RemoveMercenary(uint roleId)
    {
        if (!m_Mercenaries.Contains(roleId))
        {
            Utility.DebugStr("Remove mercenary, but roleId not found: " + roleId);
            return;
        }

        Utility.DebugStr("Mercenary is removed, roleId: " + roleId);
        MyMercenaryContainer mmc = MyMercenaryContainer.Instance() as MyMercenaryContainer;
        if (mmc != null)
        {
            mmc.RemoveMercenary(roleId);
        }
        m_Mercenaries.Remove(roleId);
    }

    public bool HasThisMercenary(uint roleId)
    {
        return m_Mercenaries.Contains(roleId);
    }

    /// <summary>
    /// A task counts as complete once the current quest id has moved past it.
    /// </summary>
    public bool QuestTaskIsComplete(byte taskId)
    {
        if (m_Prop.byQuestTaskId > taskId)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Past tasks report the full target, the monster's HP or else the task count. The current task
    /// reports its live progress, and future tasks report 0.
    /// </summary>
    public uint GetQuestTaskParam(byte taskId)
    {
        SQuestTaskTemplate temp = ConfigInstance.Instance().GetQuestTaskById(taskId);
        if(temp == null)
		{
			return 0;
		}
		
        if (m_Prop.byQuestTaskId > taskId)
        {
			SMonsterTemplate monsterTmpl = ConfigInstance.Instance().GetMonsterById(temp.dwTargetMonsterId);
			if(monsterTmpl != null)
			{
        		return monsterTmpl.dwHP;
			}
			else
			{
				return temp.dwTaskCount;
			}			
        }
        else if (m_Prop.byQuestTaskId == taskId)
        {
            return m_Prop.dwQuestTaskParm;
        }

        return 0;
    }

    public Hashtable AllMainTasks
    {
        get { return m_QuestTasks; }
    }

    public Hashtable AllDailyTasks
    {
        get { return m_DailyTasks; }
    }

    public ushort NowDailyTaskTimes
    {
        get { return m_Prop.wDailyTaskCount; }
        set { m_Prop.wDailyTaskCount = value; }
    }

    public ushort DailyMaxTaskTimes
    {
        get { return m_Prop.wDailyMaxTaskCount; }
        set { m_Prop.wDailyMaxTaskCount = value; }
    }

    public void SetDailyTasks(GC_DAILY_TASK_LIST_ACK Data)
    {
        NowDailyTaskTimes = Data.wDailyFinishCount;
        m_DailyTasks.Clear();
        for (int i = 0; i < Data.wCount; i++)
        {
            DailyTask task = DailyTask.CreateDailyTask();
            task.SetInfo(Data.stTasks[i]);
            m_DailyTasks[Data.stTasks[i].dwTaskId] = task;
        }
    }

    public void RefreshDailyTask(GC_DAILY_TASK_DO_ACK Data)
    {
        if (Data.dwErrCode != 0)
        {
            Utility.DebugStr("Error code: " + Data.dwErrCode);
            return;
        }

        if (!m_DailyTasks.Contains(Data.dwTaskId))
        {
            Utility.DebugStr("Task not found: " + Data.dwTaskId);
            return;
        }

        (m_DailyTasks[Data.dwTaskId] as DailyTask).OnRecvTaskDoAck(Data);
    }

    public void RefreshDailyTaskCDTime(GC_DAILY_TASK_BUY_ACK Data)
    {
        if (Data.dwErrCode != 0)
        {
            Utility.DebugStr("Error code: " + Data.dwErrCode);
            return;
        }

        if (!m_DailyTasks.Contains(Data.dwTaskId))
        {
            Utility.DebugStr("Task not found: " + Data.dwTaskId);
            return;
        }

        (m_DailyTasks[Data.dwTaskId] as DailyTask).OnRecvTaskBuyAck();
    }
	
    /// <summary>
    /// A follow is a friend when the same role is also a fan. This list holds only one-way follows;
    /// AllFansOnly and AllFriends split the rest.
    /// </summary>
    public ArrayList AllFollowOnly
    {
        get
        {
            ArrayList tmpList = new ArrayList();
            foreach (uint roleId in m_Follows.Keys)
            {
                if (!m_Fans.Contains(roleId))
                {
                    tmpList.Add(roleId);
                }
            }
            return tmpList;
        }
    }

    public Hashtable AllFollows
    {
        get { return m_Follows; }
    }

    public void SetFollows(GC_FOLLOWS_INIT Data)
    {
        m_Follows.Clear();
        for (int i = 0; i < Data.wCount; i++)
        {
            m_Follows[Data.dwFollows[i]] = 1;
        }
    }

    /// <summary>
    /// Following a fan makes the role a friend, so it leaves the fans list and joins the friends
    /// list.
    /// </summary>
    public void AddFollow(uint roleId)
    {
        if (!m_Follows.Contains(roleId))
        {
            m_Follows.Add(roleId, 1);
        }

        FansContainer fansPanel = FansContainer.Instance() as FansContainer;
        if (fansPanel != null)
        {
            fansPanel.RemoveSingleFans(roleId);
        }

        if (IsFans(roleId) && FriendsContainer.Instance())
        {
            (FriendsContainer.Instance() as FriendsContainer).AddSingleFriend(roleId);
        }

        if (!IsFans(roleId) && FollowContainer.Instance())
        {
            (FollowContainer.Instance() as FollowContainer).AddSingleFollow(roleId);
        }

        if (SearchResultContainer.Instance() != null)
        {
            SearchResultContainer.Instance().RemoveSingle(roleId);
        }
    }

    public void RemoveFollow(uint roleId)
    {
        m_Follows.Remove(roleId);

        if (FriendsContainer.Instance() != null)
        {
            (FriendsContainer.Instance() as FriendsContainer).RemoveSingleFriend(roleId);
        }

        if (FollowContainer.Instance() != null)
        {
            (FollowContainer.Instance() as FollowContainer).RemoveSingleFollow(roleId);
        }

        if (IsFans(roleId) && FansContainer.Instance() != null)
        {
            (FansContainer.Instance() as FansContainer).AddSingleFans(roleId);
        }

        if (SearchResultContainer.Instance() != null)
        {
            SearchResultContainer.Instance().AddSingle(roleId);
        }
    }

    public bool IsFollowingPlayer(uint roleId)
    {
        return m_Follows.Contains(roleId);
    }

    public ArrayList AllFansOnly
    {
        get
        {
            ArrayList tmpList = new ArrayList();
            foreach (uint roleId in m_Fans.Keys)
            {
                if (!m_Follows.Contains(roleId))
                {
                    tmpList.Add(roleId);
                }
            }
            return tmpList;
        }
    }

    public Hashtable AllFans
    {
        get { return m_Fans; }
    }

    public void SetFans(GC_FOLLOWERS_INIT Data)
    {
        m_Fans.Clear();
        for (int i = 0; i < Data.wCount; i++)
        {
            m_Fans[Data.dwFollowers[i]] = 1;
        }
    }

    public void AddFans(uint roleId)
    {
        if (!m_Fans.Contains(roleId))
        {
            m_Fans.Add(roleId, 1);
        }

        if (IsFollowingPlayer(roleId))
        {
            if (FriendsContainer.Instance() != null)
            {
                (FriendsContainer.Instance() as FriendsContainer).AddSingleFriend(roleId);
            }

            if (FollowContainer.Instance() != null)
            {
                (FollowContainer.Instance() as FollowContainer).RemoveSingleFollow(roleId);
            }
        }
        else
        {
            // added on Mar-7 for new style.
            if (FansContainer.Instance() != null)
            {
                (FansContainer.Instance() as FansContainer).AddSingleFans(roleId);
            }
        }
    }

    public void RemoveFans(uint roleId)
    {
        m_Fans.Remove(roleId);

        if (IsFollowingPlayer(roleId))
        {
            if (FriendsContainer.Instance() != null)
            {
                (FriendsContainer.Instance() as FriendsContainer).RemoveSingleFriend(roleId);
            }

            if (FollowContainer.Instance() != null)
            {
                (FollowContainer.Instance() as FollowContainer).AddSingleFollow(roleId);
            }
        }
        else
        {
            // added on Mar-7 for new style.
            if (FansContainer.Instance() != null)
            {
                (FansContainer.Instance() as FansContainer).RemoveSingleFans(roleId);
            }
        }
    }

    public bool IsFans(uint roleId)
    {
        return m_Fans.Contains(roleId);
    }

    public ArrayList AllFriends
    {
        get
        {
            ArrayList tmpList = new ArrayList();
            foreach (uint roleId in m_Follows.Keys)
            {
                if (m_Fans.Contains(roleId))
                {
                    tmpList.Add(roleId);
                }
            }
            return tmpList;
        }
    }
	
	//FB
	public void OnRecvFBState(GC_QUERY_FB_STATE_ACK Data)
	{
		m_Prop.dwFBDailyMaxDoCount = Data.dwDailyMaxDoCount;
        m_Prop.dwFBDailyDoneCount = Data.dwDailyDoneCount;
        m_Prop.dwFBBestKillCount = Data.dwPersonBestKillCount;
        m_Prop.dwFBMonsterId = Data.dwMonsterId;
        m_Prop.dwFBMonsterCurHP = Data.dwMonsterHP;
        m_Prop.dwFBRound = Data.dwRound;
        m_Prop.dwFBKillCount = Data.dwCurKillCount;
        m_Prop.dwFBEndTimeStamp = Data.dwLeftTime;
		
		// Without a monster there is no running instance, so the countdown is cleared.
		if(m_Prop.dwFBMonsterId == Consts.INVALID_MONSTERID)
		{
			m_Prop.dwFBEndTimeStamp = 0;
		}
		
		if(PersonalInstance.Instance())
		{
			PersonalInstance.Instance().RefreshPanelShowing();
		}
	}
	
	//EXP Gift
	private void OnClickExpGift()
	{
		PacketBuilder opb = new PacketBuilder();
		GMNetManager.Instance().SendData(opb.CGGetOnlineExpReq(), opb.GetPacket());	
	}
	
	public void OnRecvGetOnlineGiftAck(GC_GET_ONLINE_EXP_ACK Data)
	{
		DailyExpGiftStage = Data.dwStage;
		DailyExpGiftLeftTime = Data.dwLeftTime;
		
		expGiftAnim = Instantiate(Resources.Load(Consts.EffectPrefabPath + Consts.Effect_42ExpBox)) as GameObject;
		expGiftAnim.transform.localPosition = new Vector3(0, 0, -850);
		
		SpriteLink link = expGiftAnim.GetComponent<SpriteLink>();
		SpriteText expGot = link.GetSpriteText("expGot");
		expGot.Text = string.Empty + Data.dwExp;
	}
	
	public void CloseExpGiftAnim()
	{
		if(expGiftAnim != null)
		{
			Destroy(expGiftAnim);
		}
	}
	
	public void OnLevelUp()
	{
        int add = 0;

        m_Prop.dwPoints += (uint)add;
	}

    //Announcement
    public void AddSystemNotices(string info)
    {
        SystemNoticesDisplay display = new SystemNoticesDisplay();
        display.displayInfo = info;
        displaySystemNotices.Add(display);
    }
	
	//change thumbnail
	public void OnChangeHead()
	{
        if (Consts.PLATFORM ==EN_PLATFORM.Platform_91)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                NativeInterface.Open91_Wrapper();
            }
        }
        else if (Consts.PLATFORM == EN_PLATFORM.Platform_91Android
				|| Consts.PLATFORM == EN_PLATFORM.Platform_360_Android
				|| Consts.PLATFORM == EN_PLATFORM.Platform_ND_Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("enterPlatform");
        }
    	else if(Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_TW
			||Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_GJ
			||Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_CH
			||Consts.PLATFORM == EN_PLATFORM.Platform_AppStore_EN
			||Consts.PLATFORM == EN_PLATFORM.Platform_25PP
			||Consts.PLATFORM == EN_PLATFORM.Platform_25PP_New
			||Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android
			||Consts.PLATFORM == EN_PLATFORM.Platform_37
			||Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android	
			||Consts.PLATFORM == EN_PLATFORM.Platform_GFan
			||Consts.PLATFORM == EN_PLATFORM.Platform_Joytouch_Android)
		{
			// These platforms pick and upload a photo from this dialog. The others hand the avatar
			// change to the platform's own screen.
			changeThumbnailGO = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_69Head)) as GameObject;
			SpriteLink link = changeThumbnailGO.GetComponent<SpriteLink>();
			UIButton takePhotoBtn = link.GetButton("selectPhoto");
			takePhotoBtn.scriptWithMethodToInvoke = this;
        	takePhotoBtn.methodToInvoke = "OnClickSelectPhoto";
			takePhotoBtn = link.GetButton("takePhoto");
			takePhotoBtn.scriptWithMethodToInvoke = this;
        	takePhotoBtn.methodToInvoke = "OnClickTakePhoto";
			takePhotoBtn = link.GetButton("okBtn");
			// In the editor no picker runs, so confirmation is enabled at once. On devices, any
			// earlier picture is previewed and the confirmation waits for a new pick.
			if(Application.isEditor)
			{
				takePhotoBtn.controlIsEnabled = true;
				takePhotoBtn.scriptWithMethodToInvoke = this;
				takePhotoBtn.methodToInvoke = "OnClickConfirmPhoto";
			}
			else
			{
				takePhotoBtn.controlIsEnabled = false;
				PackedSprite thumbNail = link.GetPackedSprite("thumbnail");
	            Texture2D textureBytes = new Texture2D(200, 200);
	            FileInfo theSourceFile = null;
	            string localFileName = Utility.GetDataPath() + SMALL_SIZE_PHOTO;

	            theSourceFile = new FileInfo(localFileName);
	            if (theSourceFile != null && theSourceFile.Exists)
	            {
	                FileStream reader = theSourceFile.OpenRead();
	                int nBytes = (int)theSourceFile.Length;
	                byte[] ByteArray = new byte[nBytes];
	                int nBytesRead = reader.Read(ByteArray, 0, nBytes);
	                reader.Close();
	                if (!textureBytes.LoadImage(ByteArray))
	                {
	                    Debug.LogWarning("Load image failed: " + localFileName);
	                    return;
	                }

                    Material material = new Material(Shader.Find("GUIManager"));
	                material.mainTexture = textureBytes;
	                thumbNail.SetMaterial(material);
	                thumbNail.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
	            }
	            else
	            {
	                Debug.Log("File not got: " + localFileName);
	            }
			}
			
			UIButton closeBtn = link.GetButton("closeBtn");
        	ModuleDialogManager.Instance().ShowCustomModuleDialog(changeThumbnailGO, closeBtn);
		}		
	}
	
	private string GetSmallSizePhotoPath()
	{
		string dataPath =  Utility.GetDataPath() + PHOTO_PATH;
		return dataPath + SMALL_SIZE_PHOTO;
	}
	
	private string GetBigSizePhotoPath()
	{
		string dataPath =  Utility.GetDataPath() + PHOTO_PATH;
		return dataPath + BIG_SIZE_PHOTO;
	}
	
	private void OnClickSelectPhoto()
	{
        string dataPath = Utility.GetDataPath() + PHOTO_PATH;
        Debug.Log("OnClickSelectPhoto filePath:" + dataPath);
        if (!Application.isEditor)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android ||
				Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android ||
                Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Drops the last character of the path before passing it to the Java side.
                dataPath = dataPath.Substring(0, dataPath.Length - 1);
                jo.Call("OnClickSelectPhoto", dataPath, SMALL_SIZE_PHOTO);
            }
            else if(Consts.PLATFORM == EN_PLATFORM.Platform_37)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				dataPath = dataPath.Substring(0, dataPath.Length - 1);
                jo.Call("OnClickSelectPhoto", dataPath, SMALL_SIZE_PHOTO);
				
			}
            else
            {
                NativeInterface.OpenPhotoPickerView_Wrapper(dataPath, name, "OnPhotoPick");
            }
        }
	}
	
	private void OnClickTakePhoto()
	{
		string dataPath =  Utility.GetDataPath() + PHOTO_PATH;
        if (!Application.isEditor)
        {
            if (Consts.PLATFORM == EN_PLATFORM.Platform_UC_Android ||
				Consts.PLATFORM == EN_PLATFORM.Platform_DJ_Android ||
                Consts.PLATFORM == EN_PLATFORM.Platform_GFan)
            {
                Utility.UnloadAndGC();
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                dataPath = dataPath.Substring(0, dataPath.Length - 1);
                jo.Call("OnClickTakePhoto", dataPath, SMALL_SIZE_PHOTO);
            }
			else if(Consts.PLATFORM == EN_PLATFORM.Platform_37)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                dataPath = dataPath.Substring(0, dataPath.Length - 1);
                jo.Call("OnClickTakePhoto", dataPath, SMALL_SIZE_PHOTO);
			}
            else
            {
                Utility.UnloadAndGC();
                NativeInterface.OpenCameraPickerView_Wrapper(dataPath, name, "OnPhotoPick");
            }
        }	
	}
	
	/// <summary>
	/// If the feedback screen is open, the picked image belongs to that screen and not to the
	/// avatar. The message "0" means the pick was cancelled.
	/// </summary>
	public void OnAndroidPhotoPick(string msg)
	{
        Debug.Log("msg:" + msg);

        if (FeedBackContainer.Instance())
        {
            FeedBackContainer.Instance().OnScreenShotPick(msg);
            return;
        }

        if (msg == "0")
        {
            return;
        }

        if (null == changeThumbnailGO)
        {
            return;
        }

        SpriteLink link = changeThumbnailGO.GetComponent<SpriteLink>();
        PackedSprite thumbNail = link.GetPackedSprite("thumbnail");
        Texture2D textureBytes = new Texture2D(200, 200);
        FileInfo theSourceFile = null;
        FileStream reader = null;
        string localFileName = Utility.GetDataPath() + SMALL_SIZE_PHOTO;
        Debug.Log("filePath:" + localFileName);

        theSourceFile = new FileInfo(localFileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenRead();
        }
        else
        {
            Debug.LogWarning("File not got: " + localFileName);
            return;
        }

        int nBytes = (int)theSourceFile.Length;
        byte[] ByteArray = new byte[nBytes];
        int nBytesRead = reader.Read(ByteArray, 0, nBytes);
        reader.Close();

        if (!textureBytes.LoadImage(ByteArray))
        {
            Debug.LogWarning("Load image failed: " + localFileName);
            return;
        }

        Material material = new Material(Shader.Find("GUIManager"));
        material.mainTexture = textureBytes;
        thumbNail.SetMaterial(material);
        thumbNail.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
		
		UIButton okBtn = link.GetButton("okBtn");
		okBtn.controlIsEnabled = true;
		okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnClickConfirmPhoto";
	}
	
    private void OnPhotoPick(string msg)
    {
        Debug.Log("msg:" + msg);
        if (msg == "0")
        {
            return;
        }

        if (null == changeThumbnailGO)
        {
            return;
        }

        SpriteLink link = changeThumbnailGO.GetComponent<SpriteLink>();
        PackedSprite thumbNail = link.GetPackedSprite("thumbnail");
        Texture2D textureBytes = new Texture2D(200, 200);
        FileInfo theSourceFile = null;
        FileStream reader = null;
        string localFileName = Utility.GetDataPath() + SMALL_SIZE_PHOTO;
        theSourceFile = new FileInfo(localFileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenRead();
        }
        else
        {
            Debug.LogWarning("File not got: " + localFileName);
            return;
        }

        int nBytes = (int)theSourceFile.Length;
        byte[] ByteArray = new byte[nBytes];
        int nBytesRead = reader.Read(ByteArray, 0, nBytes);
        reader.Close();

        if (!textureBytes.LoadImage(ByteArray))
        {
            Debug.LogWarning("Load image failed: " + localFileName);
            return;
        }

        Material material = new Material(Shader.Find("GUIManager"));
        material.mainTexture = textureBytes;
        thumbNail.SetMaterial(material);
        thumbNail.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
		
		UIButton okBtn = link.GetButton("okBtn");
		okBtn.controlIsEnabled = true;
		okBtn.scriptWithMethodToInvoke = this;
        okBtn.methodToInvoke = "OnClickConfirmPhoto";
    }
	
	private void OnClickConfirmPhoto()
	{
		// Uploads at no cost when flag bit 0 is clear or the configured price is 0. Otherwise a
		// gem payment dialog is shown first.
		if((m_Prop.byFlags & 1) == 0
			||ConfigInstance.Instance().GetConsts.ChangeIconPrice == 0)
		{
			Debug.Log("OnClickConfirmPhoto....");
			string URL = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
			string strSendURL = URL + string.Format("upload.php?id={0}",Instance().RoleId);
			StartCoroutine(UploadFileCo(GetSmallSizePhotoPath(), strSendURL));
		}
		else
		{
			if(changeIconByGemObj)
			{
				return;
			}
			changeIconByGemObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_75Renamed_02)) as GameObject;
			SpriteLink link = changeIconByGemObj.GetComponent<SpriteLink>();
			SpriteText infoSprite = link.GetSpriteText("info");
			object[] param = new object[1] { ConfigInstance.Instance().GetConsts.ChangeIconPrice };
			LanguageManager.Instance().SetSpriteTextWithStringId(infoSprite, "static.changeIconByGem", param);
			
			SpriteText gemSprite = link.GetSpriteText("gem");
			gemSprite.Text = string.Empty + ConfigInstance.Instance().GetConsts.ChangeIconPrice;
			
			UIButton buyBtn = link.GetButton("buyBtn");
			gemRechargeBtn = link.GetButton("rechargeBtn");
			gemRechargeBtn.gameObject.SetActiveRecursively(false);
			
			UIButton closeBtn = link.GetButton("closeBtn");
			SecondModuleDialogManager.Instance().ShowCustomModuleDialog(changeIconByGemObj, closeBtn);
			
			SpriteText notEnough = link.GetSpriteText("notEnough");
			notEnough.gameObject.SetActiveRecursively(false);
			
			if((long)Instance().Money < ConfigInstance.Instance().GetConsts.ChangeIconPrice)
			{
				notEnough.gameObject.SetActiveRecursively(true);
				LanguageManager.Instance().SetSpriteTextWithStringId(notEnough, "static.notEnoughGemForChangeIcon");
				buyBtn.controlIsEnabled = false;
				gemRechargeBtn.gameObject.SetActiveRecursively(true);
				gemRechargeBtn.scriptWithMethodToInvoke = this;
				gemRechargeBtn.methodToInvoke = "OnChangeIconClickRechargeBtn";
			}
			else
			{
				buyBtn.controlIsEnabled = true;
				EZValueChangedDelegate del = new EZValueChangedDelegate(OnClickChangeIconByGem);
				buyBtn.SetValueChangedDelegate(del);
			}
		}
	}
	
	private void OnChangeIconClickRechargeBtn()
	{
		ModuleDialogManager.Instance().CloseDialog();
		SecondModuleDialogManager.Instance().CloseDialog();
		OnClickRechargeBtn();
	}
	
	private void OnClickChangeIconByGem(IUIObject sender)
	{
		Debug.Log("OnClickConfirmPhoto....");
		string URL = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
		string strSendURL = URL + string.Format("upload.php?id={0}",Instance().RoleId);
		StartCoroutine(UploadFileCo(GetSmallSizePhotoPath(), strSendURL));
	}
	
	//the URL parameter should be the name of the page which handles the upload
	IEnumerator UploadFileCo(string localFileName, string uploadURL)
	{
		Utility.DebugStr("Upload file: " + localFileName + ", to: " + uploadURL);
		FileInfo theSourceFile = null;
        FileStream reader = null;

        theSourceFile = new FileInfo(localFileName);
        if (theSourceFile != null && theSourceFile.Exists)
        {
            reader = theSourceFile.OpenRead();
        }
        else
        {
            Debug.LogWarning("File not got: " + localFileName);
            yield break;
        }

        int nBytes = (int)theSourceFile.Length;
        byte[] ByteArray = new byte[nBytes];
        int nBytesRead = reader.Read(ByteArray, 0, nBytes);
        reader.Close();
        
		WWWForm postForm = new WWWForm(); //create a blank one if you're not doing anything fancy.
		postForm.AddBinaryData("file", ByteArray);
		WWW upload = new WWW(uploadURL, postForm);
		yield return upload;
		if (upload.error == null)
		{
			Utility.DebugStr("upload success: " + upload.text);
			
			if(string.IsNullOrEmpty(upload.text))
			{
				Debug.LogError("Upload image returns nothing");
				yield break;
			}
			
			IDictionary uploadRet = (IDictionary) MiniJSON.jsonDecode(upload.text);
			// A non-zero ErrCode stops the process before the game server is told.
			int errCode = int.Parse(uploadRet["ErrCode"].ToString());
			if(errCode != 0)
			{
				Debug.LogError("Upload image returns error: " + errCode);
				yield break;
			}

			string downloadFileName = uploadRet["FileName"].ToString();
			Hashtable imgJson = new Hashtable();
			imgJson["type"] = string.Empty + 0;
			string uploadImageUrl = StoredData.Instance().GetValueByKey(Consts.Store_UploadImageUrl);
			
			imgJson["url"] = string.Empty + uploadImageUrl + downloadFileName;
			string imgJsonStr = MiniJSON.jsonEncode(imgJson);
			if(GMNetManager.Instance()) 
			{
				PacketBuilder opb = new PacketBuilder();
				GMNetManager.Instance().SendData(opb.CGChangeNameImageReq(Instance().Name, imgJsonStr),opb.GetPacket());
			}     	
		}
		else
		{
			Debug.Log("Error during upload: " + upload.error);
		}
        System.IO.File.Delete(localFileName);
	}
	
	public void OnChangeImageSuccess()
	{
		ModuleDialogManager.Instance().CloseDialog();
		SecondModuleDialogManager.Instance().CloseDialog();
	}

    /// <summary>
    /// The timer accumulators subtract their period instead of resetting, so leftover fractions
    /// carry into the next period.
    /// </summary>
    public void Update()
    {
        m_fElapse += Time.deltaTime;
        m_fElapseMinChat += Time.deltaTime;
        m_fElapseMaxChat += Time.deltaTime;
        m_fElapseMinSystem += Time.deltaTime;
        m_fElapseFeedback += Time.deltaTime;

        // Once-per-second bookkeeping: recovery timers, bonus end times, forging, the instance
        // countdown and the gift countdown.
        if (m_fElapse >= CHECK_TIME)
        {
            if (HP < m_Prop.dwHPMax)
            {
                HPRecoverTime--;
            }
			HPEndTimeStamp--;
            if (SP < m_Prop.dwSPMax)
            {
                SPRecoverTime--;
            }
			SPEndTimeStamp--;
            if (EP < m_Prop.dwEPMax)
            {
                EPRecoverTime--;
            }

			EPEndTimeStamp--;
			
			if(expEndTimeStamp > 0 && expRate > 1)
			{			
				if(expRate <= 1)
				{
					return;
				}
				
				if(doubleExp)
				{
					doubleExp.gameObject.SetActiveRecursively(true);
					string word = LanguageManager.Instance().GetTextById("static.expDouble");
					doubleExp.Text = string.Empty + word + expRate.ToString();
					expCountDown.gameObject.SetActiveRecursively(true);
					expCountDown.Text = "(" + Utility.IntToTime((int)expEndTimeStamp) + ")";
				}			
				expEndTimeStamp --;
			}
			
			if(expEndTimeStamp <= 0 && doubleExp)
			{
				doubleExp.gameObject.SetActiveRecursively(false);
				expCountDown.gameObject.SetActiveRecursively(false);
			}
			
			//forgings
			forgeFinishMark = false;
			// Counts down forging slots that are unlocked and in state 2, stopping at 0. Any such
			// slot at 0 lights the "forgeFinish" marker.
			for (int i = 0; i < m_Prop.stEquipBuildSlots.Length; i++)
	        {
	            EquipBuildState forge = m_Prop.stEquipBuildSlots[i];
	            if (forge != null)
	            {
	                if (forge.byUnlocked != 0 && forge.byState == 2 && forge.dwEndTime > 0)
	                {
	                    forge.dwEndTime--;
						// The int cast catches values that would wrap if the unsigned counter went
						// below zero.
						if((int)forge.dwEndTime <= 0)
						{
							forge.dwEndTime = 0;
						}
	                }
					
					if(forge.byUnlocked != 0 && forge.byState == 2 && forge.dwEndTime == 0)
					{
						forgeFinishMark = true;
					}
	            }
	        }
			
		    if (SceneLoader.Instance() && SceneLoader.Instance().NowSceneShowObj)
		    {
                SpriteLink spLink = SceneLoader.Instance().NowSceneShowObj.GetComponent<SpriteLink>();
		        PackedSprite forgefinish = spLink.GetPackedSprite("forgeFinish");
		        if (forgeFinishMark)
		        {
		            if (!forgefinish.gameObject.active)
		            {
		                forgefinish.gameObject.SetActiveRecursively(true);
		            }
		        }
		        else
		        {
		            if (forgefinish.gameObject.active)
		            {
		                forgefinish.gameObject.SetActiveRecursively(false);
		            }
		        }				
            }
			
			if(ForgePanel.Instance())
			{
				(ForgePanel.Instance() as ForgePanel).RefreshAllForgings();
			}
			
			//Refresh fb time
			if(m_Prop.dwFBEndTimeStamp > 0)
			{
				m_Prop.dwFBEndTimeStamp--;
				// When the instance time runs out, the server is asked for the new state.
				if((int)m_Prop.dwFBEndTimeStamp <= 0)
				{
					m_Prop.dwFBEndTimeStamp = 0;
					if(fbBtn)
					{
						AnimAttacher.Instance().DetachAnim(fbBtn.gameObject);
					}
					
					PacketBuilder opb = new PacketBuilder();
					GMNetManager.Instance().SendData(opb.CGQueryFBStateReq(), opb.GetPacket());
					
					if(PersonalInstance.Instance())
					{
						PersonalInstance.Instance().Timeup();
					}
					
				}
				if(PersonalInstance.Instance())
				{
					PersonalInstance.Instance().RefreshCountDown();
				}
			}
			
            if (!HelpManager.Instance().IsInHelp())
            {
				if(m_Prop.byQuestTaskId <= Consts.NEED_NEWBIE_GUIDE_TASKID
					&& SceneLoader.Instance())
				{	
					if(!SceneLoader.Instance().NewbieGuide())
	                {
	                    SceneLoader.Instance().ResetNewbieGuideWhenEnterHelp();
	                }	
				}
				else if(m_Prop.byQuestTaskId <= Consts.NEED_NEWBIE_GUIDE_TASKID 
					&& SceneLoader.Instance())
				{
					SceneLoader.Instance().ResetNewbieGuideWhenEnterHelp();
				}
				
            }
						
			if(DailyExpGiftLeftTime > 0)
			{
				DailyExpGiftLeftTime--;
			}
			
			if(activityBtn && !HelpManager.Instance().IsInHelp())
			{
				
				if(CheckTargetIsCanGetReward())
				{
		            AnimAttacher.Instance().AttachAnim(activityBtn.gameObject,
		                                 Consts.EffectPrefabPath + Consts.Effect_05BtnFlash);						
				}
				else
				{
					AnimAttacher.Instance().DetachAnim(activityBtn.gameObject);
				}
			}
			
            m_fElapse -= CHECK_TIME;
        }
		//lower limit : 1 second
		if(m_fElapseMinChat >= WORLD_MIN_TIME)
		{
			if(worldChats != null && displayWorldChats.Count > 0)
			{
				WorldChatsDisplay display = displayWorldChats[0] as WorldChatsDisplay;
				if(display.hasSetRoleName)
				{
					string word = LanguageManager.Instance().GetTextById("static.worldChats2");
					if(display.isSystem)
					{
					}
					else
					{
						worldChats.Text = display.speakerName + word + display.speakInfo;
					}
					displayWorldChats.RemoveAt(0);
				}
			}
			m_fElapseMinChat -= WORLD_MIN_TIME;
		}
		
		//uppper limit : 2 hour
		if(m_fElapseMaxChat >= WORLD_MAX_TIME)
		{
			if(worldChats != null && displayWorldChats.Count <= 0)
			{
				worldChats.Text = string.Empty;
			}
			m_fElapseMaxChat -= WORLD_MAX_TIME;
		}
		
		//system
        if (m_fElapseMinSystem >= SYSTEM_MIN_TIME)
        {
            if (systemNoticeText != null && displaySystemNotices.Count > 0)
            {
                SystemNoticesDisplay display = displaySystemNotices[0] as SystemNoticesDisplay;
                if (display != null)
                {
                    systemNews.gameObject.transform.localScale = Vector3.one;
                    systemNoticeText.Text = display.displayInfo;
                }
                displaySystemNotices.RemoveAt(0);
            }
            m_fElapseMinSystem -= SYSTEM_MIN_TIME;
        }
		
		if(displaySystemNotices.Count > 0)
		{
			m_fElapseMaxSystem = 0;
		}
		else if(systemNoticeText != null && !string.IsNullOrEmpty(systemNoticeText.Text))
		{
			m_fElapseMaxSystem += Time.deltaTime;
		    if (m_fElapseMaxSystem >= SYSTEM_MAX_TIME)
            {
				systemNews.gameObject.transform.localScale = Vector3.zero;
                systemNoticeText.Text = string.Empty;
                m_fElapseMaxSystem -= SYSTEM_MAX_TIME;
            }
		}

        // Checks every 10 minutes whether feedback has a new reply.
        if (m_fElapseFeedback >= FEEDBACK_MAX_TIME)
        {
            StartCoroutine(isHaveNewReply());
            m_fElapseFeedback -= FEEDBACK_MAX_TIME;
        }
    }

    /// <summary>
    /// The signature is the MD5 of MakeKey over the param table with a random mtkey, sent together
    /// with the mtkey.
    /// </summary>
    IEnumerator isHaveNewReply()
    {
        string mtKey = Utility.GetRandomStr();
        Hashtable jsonData = new Hashtable();
        jsonData["method"] = "Feedback.isHaveNewReply";
        jsonData["mid"] = string.Empty + Instance().RoleId;
        jsonData["mtkey"] = mtKey;
        jsonData["time"] = string.Empty + Utility.GetNowUTC();
        Hashtable param = new Hashtable() ;
        param["appid"] = string.Empty + Consts.FeedbackGameId;
        param["game"] = Consts.FeedbackGameName;
        
        
        
        jsonData["param"] = param;
        string tobeSigned = MakeKey(param, mtKey);
        Debug.Log("mtKey:" + mtKey + ", tobeSigned: " + tobeSigned);
        string sign = Utility.MD5Encrypt(tobeSigned);
        jsonData["sig"] = sign;
        WWWForm postForm = new WWWForm();
        postForm.AddField("api", MiniJSON.jsonEncode(jsonData));
        Debug.Log(MiniJSON.jsonEncode(jsonData));
        string feedbackUrl = StoredData.Instance().GetValueByKey(Consts.Store_FeedbackUrl);        
        WWW upload = new WWW(feedbackUrl, postForm);
        yield return upload;
        if (upload.error == null)
        {
            if (string.IsNullOrEmpty(upload.text))
            {
                yield break;
            }
            Debug.Log("Feedback return: " + upload.text);

            IDictionary res = null;
            try
            {
                res = (IDictionary)MiniJSON.jsonDecode(upload.text);
            }
            catch (Exception e)
            {
                Debug.LogError("Error return str: " + upload.text + ". Exception: " + e.ToString());
                BlockManager.Instance().Unblock();
                yield break;
            }

            if (res.Contains("ret") && res["ret"].ToString() != "0")
            {
                needDisplaySystemForFeedback();
            }
        }
        else
        {
            Debug.Log("upload fail: " + upload.error);
        }
    }

    private void needDisplaySystemForFeedback()
    {
        ushort tempType = (ushort)EN_Chat_Type.EN_Chat_Type_SYS;
        uint tempTime = (uint)Utility.GetNowUTC();
        string word = LanguageManager.Instance().GetTextById("static.newReplyInfo.text");
        object tempObj = new object();
        tempObj = (object)(new NTF_System() {szMsg = System.Text.Encoding.UTF8.GetBytes(word)});

        bool bAdd = NtfManager.Instance().AddNtf(tempType, tempTime, tempObj);

        if (bAdd)
        {
            Instance().CountNowAllTypeMsg(1);

            AllTypesMessageSaveFile.Instance().fwriteXml(tempType, tempTime, tempObj);
        }
    }

    int joins_counter;

    /// <summary>
    /// Signature string: "B" followed by sorted key=value pairs. Each string value is "BT" + mtKey
    /// + text, so {appid:"7", game:"g"} with key k gives "Bappid=BTk7game=BTkg". Booleans and other
    /// types add nothing beyond the "B".
    /// </summary>
    public string MakeKey(object obj, string mtKey)
    {
        joins_counter = 0;
        return makeKeyInner(obj, mtKey);
    }

    private string makeKeyInner(object obj, string mtKey)
    {
        // The counter stops runaway nesting after 500 calls for one MakeKey run.
        if (++joins_counter > 500) //prevent too deep recursion
        {
            Debug.LogError("Makebe deep recursion attack!");
            return "";
        }

        string result = "B";
        Debug.Log("Type:" + obj.GetType());
        if (obj == null)
        {
            // do-nothing
        }
        else if (obj.GetType() == typeof(bool)) // do not handle boolean values
        {
            // do-nothing
        }
        else if(obj.GetType() == typeof(string))
        {
            result += "T" + mtKey + (string)obj;
        }
        else if (obj.GetType() == typeof(Hashtable))
        {
            ArrayList keys = new ArrayList(((Hashtable)obj).Keys);
            keys.Sort();
            foreach (string key in keys)
            {
                result += key.ToString() + "=" + makeKeyInner(((Hashtable)obj)[key], mtKey);
            }
        }
        return result;
    }

}
