/*
 * Root arena panel: it registers the close button, hides the rank-list button by scaling it to
 * zero, and wires the help button by method name. Its handlers open the rank list on its fourth
 * tab and open one help popup filled with the arena help text.
 */
using UnityEngine;

public class ArenaPanel : MonoBehaviour {

    private static ArenaPanel instance = null;

	private UIButton rankListBtn;
    private GameObject rankList;
	private RadioButtonTab radioButtonTap;

	private SpriteLink spriteLink;
	private GameObject helpObj;
	
	void Awake()
	{
		instance = this;
	}
	
	public static ArenaPanel Instance()
	{
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
		
		rankListBtn = spriteLink.GetButton("rankBtn");
		// Zero scale hides the button but keeps it as the anchor that OnClickRankList passes to
		// PushShowObj.
		rankListBtn.gameObject.transform.localScale = Vector3.zero;
		
		UIButton helpBtn = spriteLink.GetButton("helpBtn");
		helpBtn.scriptWithMethodToInvoke = this;
		helpBtn.methodToInvoke = "OnClickHelp";
	}

    public void OnClickRankList()
    {
		GameObject prefab = Resources.Load(Consts.UIPrefabPath + Consts.UI_49RankList) as GameObject;
		rankList = MoveManager.Instance().PushShowObj(rankListBtn, prefab);
        if (rankList == null)
        {
            return;
        }
		radioButtonTap = rankList.GetComponentInChildren<RadioButtonTab>();
		// Selects tab index 3 as the initially shown ranking.
		radioButtonTap.defaultSelect = 3;
    }

	public void OnClickHelp()
	{
		// At most one help popup exists at a time; Unity's bool test is false once it is
		// destroyed.
		if (helpObj)
		{
			return;
		}
		
		if (helpObj == null)
		{
			helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
		}
		
		SpriteLink spriteLink = helpObj.GetComponent<SpriteLink>();
		SpriteText comment = spriteLink.GetSpriteText("intro");
		LanguageManager.Instance().SetSpriteTextWithStringId(comment, "static.arena.helpInfo");
	}
}
