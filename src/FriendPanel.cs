/*
 * Top-level friend panel. It shows the counts of friends, follows and fans from Hero, registers
 * its close button with MoveManager and opens a help text popup on demand.
 */
using UnityEngine;

public class FriendPanel : MonoBehaviour {
    private static FriendPanel instance;

    private SpriteLink spriteLink;
	
    private GameObject helpObj;
    public static FriendPanel Instance()
    {
        return instance;
    }

	void Awake () {
		instance = this;
	}
	
	void Start () {
		spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		
		Refresh();
		
		UIButton closeBtn = spriteLink.GetButton("closeBtn");
		
		MoveManager.Instance().AddCloseBtn(closeBtn);

        UIButton helpBtn = spriteLink.GetButton("helpBtn");
        // The help button calls OnClickHelp by its method name, so renaming that method breaks the
        // button.
        helpBtn.scriptWithMethodToInvoke = this;
        helpBtn.methodToInvoke = "OnClickHelp";
	}

    public void OnClickHelp()
    {
        // Unity's null test also treats a destroyed help object as absent, so at most one help
        // popup exists at a time.
        if (helpObj)
        {
            return;
        }

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_53TextHelp)) as GameObject;
            helpObj.transform.position = new Vector3(0.0f, 0.0f, -920.0f);
        }

        SpriteLink slink = helpObj.GetComponent<SpriteLink>();
        SpriteText sText = slink.GetSpriteText("intro");
        LanguageManager.Instance().SetSpriteTextWithStringId(sText, "static.friendHelpInfo", null);
    }
	
	public void Refresh(){
		// Refresh may be called from outside before Start, so the sprite link is fetched on
		// demand.
		if(spriteLink == null){
			spriteLink = this.gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
		}
		
		SpriteText text = spriteLink.GetSpriteText("friendNum");
		// Counts are read from Hero each call, so callers invoke Refresh after the lists change.
		text.Text = "" + Hero.Instance().AllFriends.Count;

        text = spriteLink.GetSpriteText("followNum");
		text.Text = "" + Hero.Instance().AllFollowOnly.Count;

        text = spriteLink.GetSpriteText("fansNum");
		text.Text = "" + Hero.Instance().AllFansOnly.Count;
	}
}
