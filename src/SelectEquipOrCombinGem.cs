/*
 * Wraps one owned equipment entry for a selection list. SetEquipInfo stores the entry and looks up
 * its template, and CreateSelectEquipObj then builds a list item from both. A click on that item
 * calls MoveManager's PopShowObj when a selection panel instance exists, then passes the template
 * id to Combining. SetEquipInfo must run before CreateSelectEquipObj, AP or DP, because all of
 * them read equipConfig.
 */
using UnityEngine;

public class SelectEquipOrCombinGem : MonoBehaviour {
	
	public EquipInfo equipInfo  = new EquipInfo();
	/// <summary>
	/// Stays null when no template matches the id; SetEquipInfo only logs that case.
	/// </summary>
	private QuadeNo.SEquipTemplate equipConfig;
	private GameObject showObj;
	private SpriteText showAmountText;
	private SpriteText showInUseText;
	private SpriteText showInfoText;
	
	#region Accessor
	public uint EquipId
	{
		get
		{
			return equipInfo.dwTemplateId;
		}
	}
	
	public uint AP
	{
		get
		{
			return equipConfig.dwAP;
		}
	}
	
	public uint DP
	{
		get
		{
			return equipConfig.dwDP;
		}
	}
	
	public GameObject ShowObj
	{
		get{
			return showObj;
		}
	}
	
	public uint BindedEquipAmount
	{
		get
		{
			return equipInfo.dwBindedAmount;
		}
	}
	
	public uint UnbindedEquipAmount
	{
		get
		{
			return equipInfo.dwUnbindedAmount;
		}
	}
	#endregion
	public void SetEquipInfo(EquipInfo inputEquipInfo)
	{
		equipInfo = inputEquipInfo;
		equipConfig = ConfigInstance.Instance ().GetEquipTemplate (EquipId);
        if (equipConfig == null)
        {
            Debug.LogError("Config not got: " + EquipId);
        }
	}
	
	public static SelectEquipOrCombinGem CreateNewEquip()
	{
		GameObject go = new GameObject ("SelectEquip");
		SelectEquipOrCombinGem instance = go.AddComponent<SelectEquipOrCombinGem> ();
		return instance;
	}
	
	public GameObject CreateSelectEquipObj()
	{
		// The prefab is created only once and then reused. Later calls refill the same object and
		// set its click handler again.
		if (showObj == null) {
			showObj = Instantiate (Resources.Load (Consts.ResPrefabPath + 
			                                       Consts.Res_03Equip)) as GameObject;
		}
		SpriteLink link = showObj.GetComponent<SpriteLink> ();
		
		UIButton btn = link.GetButton ("btn");
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnEquipClick";
		
		SpriteText name = link.GetSpriteText ("name");
		name.Color = Consts.GetColorByQuality (equipConfig.byQuality);
		LanguageManager.Instance ().SetSpriteTextWithStringId (name, equipConfig.strName);
		PackedSprite picture = link.GetPackedSprite ("icon") as PackedSprite;
		picture.PlayAnim (0);
		picture.PauseAnim ();
		// Icon names hold 1-based frame numbers, so 1 is subtracted; a name that is not a number
		// makes int.Parse throw.
		picture.SetCurFrame (int.Parse (equipConfig.strIcon) - 1);
		PackedSprite quality = link.GetPackedSprite ("quality") as PackedSprite;
		quality.PlayAnim (0);
		quality.PauseAnim ();
		quality.SetCurFrame (equipConfig.byQuality - 1);
		
		showAmountText = link.GetSpriteText ("num") as SpriteText;
		// Shows the unbound and bound counts added together; e.g. 3 unbound and 2 bound show 5.
		showAmountText.Text = "" + (UnbindedEquipAmount + BindedEquipAmount);
		showInfoText = link.GetSpriteText("info") as SpriteText;
		showInUseText = link.GetSpriteText("inuse") as SpriteText;
		// Runs only when the prefab has a visible info text. Below the unlock level the text shows
		// a red warning and the in-use count is cleared; otherwise it shows dwInuse.
		if (showInfoText && !showInfoText.IsHidden()) {
			if (Hero.Instance ().m_Info.wLevel < equipConfig.wUnlockLevel) {
				LanguageManager.Instance ().SetSpriteTextWithStringId (showInfoText, "static.levelIsLow");
				ColorManager.Instance ().SetTextColor (showInfoText, Consts.CONDITION_RED);
				showInUseText.Text = "";
			} else {
				LanguageManager.Instance ().SetSpriteTextWithStringId (showInfoText, "static.equiped");
				ColorManager.Instance ().ResetTextColor (showInfoText);
				showInUseText.Text = "" + equipInfo.dwInuse;
			}
		}
		name = link.GetSpriteText ("attack") as SpriteText;
		name.Text = "" + equipConfig.dwAP;
		name = link.GetSpriteText ("defence") as SpriteText;
		name.Text = "" + equipConfig.dwDP;
		name = link.GetSpriteText ("price") as SpriteText;
		name.Text = "" + equipConfig.dwBuyPrice;
		
		return showObj;
	}
	
	void OnEquipClick()
	{
		//鎖屏條件為，合成界面彈出
		if(SelectEquipOrCombinPanel.Instance () != null)
		{
			MoveManager.Instance ().PopShowObj ();
		}
		
		// With no Combining instance, the click does nothing after the pop.
		if (Combining.Instance () != null) 
		{
			(Combining.Instance () as Combining).SelectEquipOk (EquipId);
		}
	}
	
}
