/*
 * Registers the panel's close button with MoveManager and routes its help button to OnClickHelp,
 * which creates the help prefab once and fills its intro text through LanguageManager.
 */
using UnityEngine;

public class DailyTaskPanel : MonoBehaviour {
	/// <summary>
	/// Stays null until Start runs.
	/// </summary>
	private static DailyTaskPanel instance = null;
	private GameObject helpObj;
   
	public static DailyTaskPanel Instance()
	{
		return instance;
	}

	// Use this for initialization
	void Start () {
		instance = this;	
		
		SpriteLink link = gameObject.GetComponent<SpriteLink>();
		
		UIButton closeBtn = link.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);
		
		UIButton helpBtn = link.GetButton("helpBtn");
		helpBtn.scriptWithMethodToInvoke = this;
		helpBtn.methodToInvoke = "OnClickHelp";
	}
	
	public void OnClickHelp()
	{
		// An existing help window stops repeated clicks from creating more copies.
		if(helpObj)
		{
			return;	
		}
		if (helpObj == null)
		{
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp))as GameObject;
		}
        
		SpriteLink link = helpObj.GetComponent<SpriteLink>();
        SpriteText intro = link.GetSpriteText("intro");
		LanguageManager.Instance().SetSpriteTextWithStringId(intro, "static.dailyTaskHelpInfo");
	}
}
