using UnityEngine;
using System.Collections;
using QuadeNo;

#if false
class ProduceParam
{
    public uint equipId;
    public int equipNum;
}
#endif

public class Forging : MonoBehaviour {
	
	private const float CHECK_TIME = 1.0f;

	private const int FORGE_ONE = 5;
	private const int FORGE_TWO = 5;
	private const int FORGE_THREE = 10;
	private const int FORGE_FOUR = 20;

	private float m_fElapse = 0f;
	private int forgePos;
	private ForgeSlotContent m_Content;
	private QuadeNo.SEquipTemplate equipConfig;
	private EquipBuildState m_Info = new EquipBuildState();
	private GameObject animGO;
	private SpriteLink animSpriteLink;
	private SpriteText leftTimeText;
	private SpriteText speedUpText;
	private PackedSprite progress;
	private SpriteText unlockLevelText;

	private static GameObject selectEquipPanel = null;
	private iTweenEvent closeSelectEquipPanelAnim;
	
	private SpriteText accLeftTimeText;
	private SpriteText accNeedGemText;
	private UIButton gemRechargeBtn;
    private GameObject popAccelerate;
	private GameObject unlockObj;

	public static GameObject SelectEquipPanel
	{
		get
		{
			return selectEquipPanel;
		}
	}
	
	public static Forging CreateNewForge()
	{
		GameObject go = new GameObject ("Forging");
		Forging instance = go.AddComponent<Forging> ();
		return instance;
	}

	void Start () 
	{
	}

	void OnDestroy()
	{
		ColorManager.Instance ().RemoveText (unlockLevelText);
	}

	public void SetInfo(int pos, EquipBuildState info)
	{
		forgePos = pos;
		m_Info = info;
		if (m_Info.dwEquipId != 0) {
			equipConfig = ConfigInstance.Instance ().GetEquipTemplate (m_Info.dwEquipId);
		}
		Refresh ();
	}
	
	public void SetForgeSlotContent (ForgeSlotContent content) {
		if (m_Content != null) {
			return;
		}
		m_Content = content;
		if (null == animGO) {
			animGO = Instantiate (Resources.Load 
			                      (Consts.ResPrefabPath + Consts.Res_43Production04)) as GameObject;
			animSpriteLink = animGO.GetComponent<SpriteLink> ();
			leftTimeText = animSpriteLink.GetSpriteText ("leftTime");
			speedUpText = animSpriteLink.GetSpriteText ("speedUp");
			progress = animSpriteLink.GetPackedSprite ("progress");
			animGO.transform.parent = m_Content.btn.transform;
			animGO.transform.localPosition = Vector3.zero;
			animGO.gameObject.transform.localScale = Vector3.zero;
		}
		Refresh ();
	}
	
	public uint LeftTime{
		// Setting LeftTime to its own value (as Refresh, OnClickAccelerate and RefreshTime do) is
		// how the slot's timer text, gem cost and progress bar get redrawn from m_Info.dwEndTime.
		set{
			uint tmpLeftTime = m_Info.dwEndTime;
			m_Info.dwEndTime = value;
			if(leftTimeText){
				// dwEndTime is unsigned, so "<= 0" means exactly zero; the texts are hidden only
				// when both the old and the new value are zero, so a slot that has just hit zero
				// still draws once.
				if(m_Info.dwEndTime <= 0 && tmpLeftTime <= 0){
					leftTimeText.gameObject.transform.localScale = Vector3.zero;
					speedUpText.gameObject.transform.localScale = Vector3.zero;
					if(accLeftTimeText)
					{
						accLeftTimeText.gameObject.transform.localScale = Vector3.zero;
					}
					progress.transform.localScale = new Vector3(progress.transform.localScale.x, 
					                                            0f, 
					                                            progress.transform.localScale.x);
				}else{
					if(!leftTimeText.gameObject.active){
						speedUpText.gameObject.transform.localScale = Vector3.one;
						leftTimeText.gameObject.transform.localScale = Vector3.one;
					}
					if(accLeftTimeText && !accLeftTimeText.gameObject.active)
					{
						accLeftTimeText.gameObject.transform.localScale = Vector3.one;
					}
					leftTimeText.gameObject.transform.localScale = Vector3.one;
					speedUpText.gameObject.transform.localScale = Vector3.one;
					LanguageManager.Instance().SetSpriteTextWithStringId
						(speedUpText,"static.clickForSpeedUp");
					leftTimeText.Text = Utility.IntToTime ((int)m_Info.dwEndTime);
					
					if(accLeftTimeText)
					{
						accLeftTimeText.gameObject.transform.localScale = Vector3.one;
						accLeftTimeText.Text = Utility.IntToTime ((int)m_Info.dwEndTime);
						// Gem cost is the remaining time rounded up to whole EquipSlotTimePerGem
						// units, times ACCELERATE_GEM_PER_MIN; e.g. 130 left with 60 per unit and
						// 2 per unit gives ceil(2.17)=3, so 3*2=6 gems.
						accNeedGemText.Text = "" + (int)Mathf.Ceil((float)m_Info.dwEndTime / ConfigInstance.Instance ().GetConsts.EquipSlotTimePerGem) * Consts.ACCELERATE_GEM_PER_MIN;
					}
					
					// byNum picks which produceTime entry is the full duration, so the bar scale
					// is remaining/total; e.g. 300 left of 1200 gives a height of 0.25.
					// equipConfig must already be set by SetInfo.
					int index = (int)Consts.ForgeNum2TimeIndex[(int)m_Info.byNum];
					uint totalTime = equipConfig.produceTime[index];
					float per = (float)m_Info.dwEndTime / (float)totalTime;
					progress.transform.localScale = new Vector3(progress.transform.localScale.x, 
					                                            per, 
					                                            progress.transform.localScale.z);
				}
			}
		}
		
		get
		{
			return m_Info.dwEndTime;
		}
	}
	
	public void Refresh()
	{
		// Both the slot widgets and the state must be present; SetInfo and SetForgeSlotContent
		// each call Refresh, so the first of the two returns here.
		if (m_Content == null || m_Info == null) {
			return;
		}
		// byUnlocked 0 is a locked slot: slots 2 and 3 can be bought with gems, while slots 0 and
		// 1 open with the hero's level and get no click handler.
		if (m_Info.byUnlocked == 0) {
			m_Content.bg.PlayAnim (0);
			m_Content.bg.PauseAnim ();
			m_Content.bg.SetCurFrame (1);
			m_Content.stateText.Color = Consts.FORGE_LOCKED_COLOR;
			if(forgePos >= 2)
			{
				LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.stateText, "static.payUnlock");
				// The handler is cleared first so the earlier target is dropped before this slot's
				// unlock handler is set.
				m_Content.btn.scriptWithMethodToInvoke = null;
				m_Content.btn.methodToInvoke = string.Empty;
				animGO.gameObject.transform.localScale = Vector3.zero;
				m_Content.btn.scriptWithMethodToInvoke = this;
				m_Content.btn.methodToInvoke = "OnClickUnlock";
				if(forgePos == 2)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeTen");
				}
				else if(forgePos == 3 )
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeTwenty");
				}
			}
			else
			{
				object[] args = {(int)Consts.ForgeUnlockLevel[forgePos]};
				LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.stateText, "static.unlockForge", args);
				m_Content.btn.scriptWithMethodToInvoke = null;
				m_Content.btn.methodToInvoke = string.Empty;
				animGO.gameObject.transform.localScale = Vector3.zero;
				if(forgePos == 0)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeFive");
				}
				else if(forgePos == 1)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeFive");
				}
			}
		}
		else{
			m_Content.bg.PlayAnim (0);
			m_Content.bg.PauseAnim ();
			m_Content.bg.SetCurFrame (0);
			// byState 1 is a free slot, 2 is a busy one; the slot text shows the batch size of
			// each position (5, 5, 10, 20), matching the FORGE_* counts.
			if(m_Info.byState == 1)
			{
				if(forgePos == 0)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeFive");
				}
				else if(forgePos == 1)
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeFive");
				}
				else if(forgePos == 2 )
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeTen");
				}
				else if(forgePos == 3 )
				{
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.slotText, "static.forgeTwenty");
				}
				m_Content.stateText.Color = Consts.FORGE_FREE_COLOR;
				LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.stateText, "static.forgeFree");
				animGO.gameObject.transform.localScale = Vector3.zero;
				EZValueChangedDelegate d = new EZValueChangedDelegate(OnClickForge);
				// The slot index travels in the button's Data, and OnClickForge reads it back to
				// choose the batch size.
				m_Content.btn.SetValueChangedDelegate(d);
				m_Content.btn.Data = forgePos;
			}
			else if(m_Info.byState == 2)
			{
				//鍛造時都不顯示該鍛造位置上產的裝備
				m_Content.slotText.Text = string.Empty;
				
				animGO.gameObject.transform.localScale = Vector3.one;
				
				// Redraws the timer before LeftTime is tested below, so the finished or
				// still-forging look matches the current time.
				LeftTime = LeftTime;
				
				SpriteText name = animSpriteLink.GetSpriteText ("equipName") as SpriteText;
				LanguageManager.Instance().SetSpriteTextWithStringId(name, equipConfig.strName);
				PackedSprite picture = animSpriteLink.GetPackedSprite ("equipIcon") as PackedSprite;
				picture.PlayAnim (0);
				picture.PauseAnim ();
				// Icon names hold 1-based frame numbers, so 1 is subtracted; a name that is not a
				// number makes int.Parse throw.
				picture.SetCurFrame (int.Parse (equipConfig.strIcon) - 1);
				PackedSprite quality = animSpriteLink.GetPackedSprite ("equipQuality") as PackedSprite;
				quality.PlayAnim (0);
				quality.PauseAnim ();
				quality.SetCurFrame (equipConfig.byQuality - 1);
                name = animSpriteLink.GetSpriteText("equipNum") as SpriteText;
                object[] args = { m_Info.byNum };
                LanguageManager.Instance().SetSpriteTextWithStringId(name, "static.forgeCount", args);
                name = animSpriteLink.GetSpriteText("attack") as SpriteText;
				name.Text = "" + equipConfig.dwAP;
				name = animSpriteLink.GetSpriteText("defence") as SpriteText;
				name.Text = "" + equipConfig.dwDP;
				Transform producingAnim = animSpriteLink.GetTransform("producingAnim");
				Transform iconAnim = animSpriteLink.GetTransform("iconAnim");
				Transform complete = animSpriteLink.GetTransform("complete");
				// At zero the button collects the items, otherwise it opens the speed-up dialog.
				if(LeftTime <= 0){
					m_Content.stateText.Color = Consts.FORGE_PRODUCE_COMPLETE_COLOR;
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.stateText, "static.forgeComplete");
					producingAnim.gameObject.transform.localScale = Vector3.zero;
					iconAnim.gameObject.renderer.enabled = true;
					complete.gameObject.transform.localScale = Vector3.one;
					m_Content.btn.scriptWithMethodToInvoke = this;
					m_Content.btn.methodToInvoke = "OnClickHarvest";
				}
				else{
					m_Content.stateText.Color = Consts.FORGE_PRODUCING_COLOR;
					LanguageManager.Instance().SetSpriteTextWithStringId(m_Content.stateText, "static.forging");
					producingAnim.gameObject.transform.localScale = Vector3.one;
					iconAnim.gameObject.renderer.enabled = false;
					complete.gameObject.transform.localScale = Vector3.zero;
					m_Content.btn.scriptWithMethodToInvoke = this;
					m_Content.btn.methodToInvoke = "OnClickAccelerate";
				}
			}
		}
	}
	
	void OnClickForge(IUIObject sender)
	{
		//鍛造中
		if(m_Info.byState == 2) {
			return;
		}
		
		//點鍛造位置
		int pos = (int)((AutoSpriteControlBase)sender).Data;
		selectEquipPanel = Instantiate (Resources.Load 
		                                (Consts.UIPrefabPath + Consts.UI_54Production2)) as GameObject;
		SpriteLink link = selectEquipPanel.GetComponent<SpriteLink> ();
		selectEquipPanel.transform.localPosition = new Vector3(selectEquipPanel.transform.localPosition.x, 
		                                                       selectEquipPanel.transform.localPosition.y,
		                                                       -150f);
		UIButton closeBtn = link.GetButton ("closeBtn");
		closeBtn.scriptWithMethodToInvoke = this;
		EZValueChangedDelegate closeDelegate = new EZValueChangedDelegate (OnClickCloseForge);
		closeBtn.SetValueChangedDelegate (closeDelegate);
		closeBtn.Data = selectEquipPanel;
		UIScrollList2D scrollList = link.GetScroll ("scrollList") as UIScrollList2D;
		
		int golLev = 0;
		
		// From CHECK_FORGEID_LEVEL on, the forge list comes from the hero's level in bands of
		// FORGE_THREE (10) levels: levels 1-10 give 1, 11-20 give 2. Below that level it is the
		// current scene id.
		if (Hero.Instance ().Level >= Consts.CHECK_FORGEID_LEVEL) {
			golLev = (Hero.Instance ().Level - 1) / FORGE_THREE + 1;
		} else {
			golLev = SceneLoader.Instance().NowSceneId;
		}

		QuadeNo.SForgeTemplate temp= ConfigInstance.Instance ().GetForgeTemplate (golLev);
		// With no forge template for that id, the panel stays open with an empty list.
		if (temp == null) {
			Debug.LogError("Forge not found, Id : " + golLev);
			return;
		}
		
		int cu = 0;

		//sort
		ArrayList temPutEquipAry = new ArrayList (); 
		for (cu = 0; cu<temp.arrEquipId.Count; cu++) {
			temPutEquipAry.Add((uint)temp.arrEquipId[cu]);
		}

		IComparer m_ForgingISort = new ForgingSort ();
		temPutEquipAry.Sort (m_ForgingISort);

		for (cu = 0; cu<temPutEquipAry.Count; cu++) {
			GameObject itemGo = Instantiate (Resources.Load 
			                                 	(Consts.ResPrefabPath + Consts.Res_42Production03)) as GameObject;
			SpriteLink itemLink = itemGo.GetComponent<SpriteLink> ();
			
			QuadeNo.SEquipTemplate config = ConfigInstance.Instance().GetEquipTemplate((uint)temPutEquipAry[cu]);
			
			SpriteText name = itemLink.GetSpriteText("equipName");
			LanguageManager.Instance().SetSpriteTextWithStringId(name, config.strName);
			name = itemLink.GetSpriteText("attack");
			name.Text = "" + config.dwAP;
			name = itemLink.GetSpriteText("defence");
			name.Text = "" + config.dwDP;
			SpriteText text = itemLink.GetSpriteText("forgePrice");
			
			/*鍛造裝備解鎖等級顯示 動態*/
			unlockLevelText = itemLink.GetSpriteText("unlockLevel");
			object[] args = {
				config.wUnlockLevel
			};
			LanguageManager.Instance().SetSpriteTextWithStringId(unlockLevelText, "static.equipUnlockLevel", args);
			if(Hero.Instance().Level < config.wUnlockLevel)
			{
				ColorManager.Instance().SetTextColor(unlockLevelText, Consts.REDIFY_COLOR);
			}
			
			PackedSprite picture = itemLink.GetPackedSprite("equipIcon");
			picture.PlayAnim(0);
			picture.PauseAnim();
			picture.SetCurFrame(int.Parse(config.strIcon) - 1);
			
			PackedSprite quality = itemLink.GetPackedSprite("equipQuality");
			quality.PlayAnim(0);
			quality.PauseAnim();
			quality.SetCurFrame(config.byQuality - 1);
			
			ProduceParam param = new ProduceParam();
			
			EZValueChangedDelegate produceDelegate = new EZValueChangedDelegate(OnProduceEquip);
			UIButton produceBtn = itemLink.GetButton("produce1");
			// The batch size depends on the slot: 5, 5, 10 or 20 items. The price shown is the
			// unit forge price times that count, and the same count is sent in the request.
			if(pos == 0)
			{
				text.Text = "" + config.dwForgePrice * FORGE_ONE;
				produceBtn.gameObject.transform.localScale = Vector3.one;
				produceBtn.SetValueChangedDelegate(produceDelegate);
				param.equipId = (uint)temPutEquipAry[cu];
				param.equipNum = FORGE_ONE;
				produceBtn.Data = param;
			}
			else if(pos == 1)
			{
				text.Text = "" + (((uint)config.dwForgePrice) * FORGE_TWO);
				produceBtn.gameObject.transform.localScale = Vector3.one;
				produceBtn.SetValueChangedDelegate(produceDelegate);
				param = new ProduceParam();
				param.equipId = (uint)temPutEquipAry[cu];
				param.equipNum = FORGE_TWO;
				produceBtn.Data = param;
			}
			else if(pos == 2)
			{
				text.Text = "" + (((uint)config.dwForgePrice) * FORGE_THREE);
				produceBtn.gameObject.transform.localScale = Vector3.one;
				produceBtn.SetValueChangedDelegate(produceDelegate);
				param = new ProduceParam();
				param.equipId = (uint)temPutEquipAry[cu];
				param.equipNum = FORGE_THREE;
				produceBtn.Data = param;
			}
			else if(pos == 3)
			{
				text.Text = "" + (((uint)config.dwForgePrice) * FORGE_FOUR);
				produceBtn.gameObject.transform.localScale = Vector3.one;
				produceBtn.SetValueChangedDelegate(produceDelegate);
				param = new ProduceParam();
				param.equipId = (uint)temPutEquipAry[cu];
				param.equipNum = FORGE_FOUR;
				produceBtn.Data = param;
			}
			scrollList.AddItem(itemGo);
		}

		// Tells the help system an animation has finished, which lets a tutorial step move on once
		// the panel has opened.
		HelpStepTriggerCondition stc = new HelpStepTriggerCondition ();
		stc.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		HelpManager.Instance ().OnStepTrigger (stc);
	}
	
	/// <summary>
	/// This overload takes no sender, so OnProduceEquip can close the panel after sending its
	/// request.
	/// </summary>
	void OnClickCloseForge()
	{
		if (selectEquipPanel != null) {
			Destroy (selectEquipPanel);
			selectEquipPanel = null;
		}
	}
	
	void OnClickCloseForge(IUIObject sender)
	{
		GameObject panel = ((AutoSpriteControlBase)sender).Data as GameObject;
		if (panel != null) {
			Destroy(panel);
			// The static reference is cleared so SelectEquipPanel stops pointing at the destroyed
			// panel.
			selectEquipPanel = null;
		}
	}
	
	void OnClickUnlock()
	{
		if(m_Info.byUnlocked == 1)
		{
			return;
		}
		// Only one unlock dialog at a time; while unlockObj is alive, further clicks do nothing.
		if(unlockObj)
		{
			return;
		}
        if (unlockObj == null)
        {
            unlockObj = Instantiate(Resources.Load(Consts.UIPrefabPath + Consts.UI_60Production_2nd)) as GameObject;
        }
		SpriteLink link = unlockObj.GetComponent<SpriteLink> ();
		SpriteText gemNum = link.GetSpriteText("gemNum");
		gemNum.Text = "" + (int)Consts.ForgeUnlockPrice[forgePos];
		object[] args = {(int)Consts.ForgeUnlockPrice[forgePos]};
		SpriteText info = link.GetSpriteText("info");
		LanguageManager.Instance().SetSpriteText(info, string.Empty);
		LanguageManager.Instance().SetSpriteTextWithStringId(info, "tip.unlockForgingInfo", args);
		SpriteText noEnough = link.GetSpriteText("notEnough");
		noEnough.gameObject.SetActiveRecursively(false);
		UIButton unlockBtn = link.GetButton("unlockBtn");
		// Without enough gems the confirm button is disabled and no handler is attached, so the
		// unlock request cannot be sent from here.
		if((int)Hero.Instance().Money < (int)Consts.ForgeUnlockPrice[forgePos])
		{
			noEnough.gameObject.SetActiveRecursively(true);
			LanguageManager.Instance().SetSpriteTextWithStringId(noEnough, "static.noEnough");
			unlockBtn.controlIsEnabled = false;
		}
		else
		{
			unlockBtn.controlIsEnabled = true;
			unlockBtn.scriptWithMethodToInvoke = this;
			unlockBtn.methodToInvoke = "OnClickUnlockOK";
		}
		gemRechargeBtn = link.GetButton("rechargeBtn");
		gemRechargeBtn.scriptWithMethodToInvoke = this;
		gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";
		UIButton exitBtn = link.GetButton("exitBtn");
        ModuleDialogManager.Instance().ShowCustomModuleDialog(unlockObj, exitBtn, null);
	}
	
	void OnClickUnlockOK()
    {
        if (unlockObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
        }
		
		PacketBuilder pb = new PacketBuilder ();
		// Only the request is sent; the slot stays locked on screen until new state arrives
		// through SetInfo.
		GMNetManager.Instance ().SendData (pb.CGEquipSlotQuickUnlock ((byte)forgePos), pb.GetPacket ());
	}
		
	void OnForgePanelHided() {
	}
	
	void OnProduceEquip(IUIObject sender)
	{
		ProduceParam config = ((AutoSpriteControlBase)sender).Data as ProduceParam;
		PacketBuilder pb = new PacketBuilder ();
		// Closes the selection panel right after sending; the busy state shows only once the reply
		// arrives through SetInfo.
		GMNetManager.Instance ().SendData (pb.CGEquipSlotBuildEquipReq ((byte)forgePos, config.equipId, (ushort)config.equipNum), pb.GetPacket ());
		OnClickCloseForge ();
	}
	
	void OnClickHarvest()
	{
		if(m_Info.byState == 1)
		{
			return;
		}
		PacketBuilder pb = new PacketBuilder ();
		GMNetManager.Instance ().SendData (pb.CGEquipSlotGatherReq ((byte)forgePos), pb.GetPacket ());
	}
	
	void OnClickAccelerate()
	{
		if(m_Info.byState == 1)
		{
			return;
		}
		if (equipConfig == null) 
		{
			return;
		}
        // Only one speed-up dialog at a time while popAccelerate is alive.
        if (popAccelerate)
        {
            return;
        }
		popAccelerate = Instantiate (Resources.Load (Consts.UIPrefabPath + 
		                                                 Consts.UI_55Production_Buy)) as GameObject;
		SpriteLink link = popAccelerate.GetComponent<SpriteLink > ();
		SpriteText name = link.GetSpriteText ("equipName") as SpriteText;
		LanguageManager.Instance().SetSpriteTextWithStringId(name, equipConfig.strName);
		PackedSprite picture = link.GetPackedSprite ("equipIcon") as PackedSprite;
		picture.PlayAnim (0);
		picture.PauseAnim ();
		picture.SetCurFrame (int.Parse (equipConfig.strIcon) - 1);
		PackedSprite quality = link.GetPackedSprite ("equipQuality") as PackedSprite;
		quality.PlayAnim (0);
		quality.PauseAnim ();
		quality.SetCurFrame (equipConfig.byQuality - 1);
		/*鍛造裝備解鎖等級顯示 動態*/
		unlockLevelText = link.GetSpriteText("unlockLevel");
		object[] args = {
			equipConfig.wUnlockLevel
		};
		LanguageManager.Instance().SetSpriteTextWithStringId(unlockLevelText, "static.equipUnlockLevel", args);
		if(Hero.Instance().Level < equipConfig.wUnlockLevel)
		{
			ColorManager.Instance().SetTextColor(unlockLevelText, Consts.REDIFY_COLOR);
		}
		
		name = link.GetSpriteText("equipNum");
		name.Text = "" + m_Info.byNum;
		name = link.GetSpriteText ("attack") as SpriteText;
		name.Text = "" + equipConfig.dwAP;
		name = link.GetSpriteText ("defence") as SpriteText;
		name.Text = "" + equipConfig.dwDP;
		// These texts are assigned before the LeftTime self-assignment below, so the dialog gets
		// its time and gem cost filled in.
		accLeftTimeText = link.GetSpriteText("leftTime") as SpriteText;
		accNeedGemText = link.GetSpriteText("needGem") as SpriteText;
		LeftTime = LeftTime;
		
		UIButton close = link.GetButton ("closeBtn") as UIButton;
		
		gemRechargeBtn = link.GetButton("rechargeBtn");
		gemRechargeBtn.scriptWithMethodToInvoke = this;
		gemRechargeBtn.methodToInvoke = "OnClickRechargeBtn";
		SpriteText noEnough = link.GetSpriteText("notEnough");
		noEnough.gameObject.SetActiveRecursively(false);
		
		UIButton speedUpBtn = link.GetButton ("speedUpBtn");
		// Uses the same gem formula as the LeftTime setter; the confirm button is enabled only
		// when the hero has at least that much Money.
		if((int)Mathf.Ceil((float)m_Info.dwEndTime / ConfigInstance.Instance ().GetConsts.EquipSlotTimePerGem) * Consts.ACCELERATE_GEM_PER_MIN > (int)Hero.Instance().Money)
		{
			noEnough.gameObject.SetActiveRecursively(true);
			LanguageManager.Instance().SetSpriteTextWithStringId(noEnough, "static.noEnough");
			speedUpBtn.controlIsEnabled = false;
		}
		else
		{
			speedUpBtn.controlIsEnabled = true;
			speedUpBtn.scriptWithMethodToInvoke = this;
			speedUpBtn.methodToInvoke = "OnClickAccelerateOK";
		}

        ModuleDialogManager.Instance().ShowCustomModuleDialog(popAccelerate, close, null);
	}

    void OnClickRechargeBtn()
    {
        // Any open gem dialog is closed before the store opens.
        if (popAccelerate || unlockObj)
        {
            ModuleDialogManager.Instance().CloseDialog();
        }
        GameObject storePanelPrefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_48Store) as GameObject;

        GameObject storeObj = MoveManager.Instance().PushShowObj(gemRechargeBtn, storePanelPrefab);
        if (storeObj == null)
        {
            return;
        }

        RadioButtonTab tab = storeObj.GetComponentInChildren <RadioButtonTab>() as RadioButtonTab;
        // Opens the store on its second tab.
        tab.defaultSelect = 1;
    }
	
	void OnClickAccelerateOK()
	{
		PacketBuilder pb = new PacketBuilder ();
		GMNetManager.Instance ().SendData (pb.CGEquipSlotBuildAccelerateReq ((byte)forgePos), pb.GetPacket ());
        ModuleDialogManager.Instance().CloseDialog();
	}
	
	public void RefreshTime()
	{
		// Only busy slots are updated; LeftTime >= 0 is always true for an unsigned value.
		// Reaching zero triggers one full Refresh to switch the slot to the finished look.
		if (m_Info.byState == (byte)EEquipBuildState.EEBSTATE_BUIDING &&
		    LeftTime >= 0) {
			LeftTime = LeftTime;
			if(LeftTime <= 0)
			{
				Refresh();
			}
		}
	}
}//class Forging
