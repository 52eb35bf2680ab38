/*
 * Main guild war window. It registers itself as the static instance and sets its local position,
 * hooks its close button through MoveManager, and initialises the saved war log store when one
 * exists.
 */
using UnityEngine;

/// <summary>
/// 公会战主窗口
/// </summary>
public class GuildWarPanel : MonoBehaviour {
	
	private static GuildWarPanel instance = null;
		
	SpriteText woodText;
	SpriteText stoneText;
	SpriteText foodText;
	public static GuildWarPanel Instance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
		transform.localPosition = new Vector3(0,0,50);
	}
	
	void Start () {
		SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();	
		UIButton closeBtn = spriteLink.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);	
		
		if(GuildEpicWarLogSaveFile.Instance()!=null)
		{
			GuildEpicWarLogSaveFile.Instance().Init();
		}
	}
}
