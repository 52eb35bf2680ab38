/*
 * Keeps one city map prefab loaded at a time and swaps it when another scene id is requested. On
 * each switch it rebinds the drag controller's layer transforms, wires the map's help button and
 * hides or shows buildings by hero level and quest progress. The FAQ path downloads an XML file,
 * shows its text in a modal dialog, and that dialog's help button opens the help menu. NewbieGuide
 * and its reset place or remove a guide arrow on the current map's quest and challenge buttons.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

using QuadeNo;
using System.Collections.Generic;

public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Instance() returns null until this component has woken.
	/// </summary>
	private static SceneLoader instance;
	
	private GameObject nowScene;
	/// <summary>
	/// Stays 0 until the first scene switch, so the first LoadScene with a non-zero id always goes
	/// through SwitchScene.
	/// </summary>
	private int nowSceneId;
	
	public CityDragController cityDragController;
	
	private Transform mainTaskInfoPanel;
	
	private Hashtable allButtons = new Hashtable();
	
	
	//faq
	GameObject faqObj;
	string faqText;

    //help
    GameObject helpObj;
    
	
	void  Awake()
	{
		instance = this;
	}
	
	public static SceneLoader Instance()
	{
		return instance;
	}
	
	public int NowSceneId
	{
		get{ return nowSceneId; }
	}
	
   public GameObject NowSceneShowObj
   {
       get
       {
          return nowScene;
       }
   }
   
   public Hashtable AllButtons
   {
   	get{ return allButtons; }
   }
	
	public Transform MainTaskInfoPanel
	{
		get{ return mainTaskInfoPanel; }
	}
	
	/// <summary>
	/// Also calls ResetPos on the controller, unlike BlockControlWithoutRst which only sets the
	/// flag.
	/// </summary>
	public bool BlockControl
	{
		set
		{
			if( cityDragController != null )
			{   
				cityDragController.BlockControl = value;
	            cityDragController.ResetPos();
	         }
	   }
	}
    
    public bool BlockControlWithoutRst
    {
        set
        {
            if (cityDragController != null)
            {
                cityDragController.BlockControl = value;
            }
        }
    }
	
	
	#region Load/Switch scene
	
   /// <summary>
   /// Returns false only for an out-of-range id; asking for the current scene just refreshes
   /// building visibility without reloading.
   /// </summary>
   public bool LoadScene( int inputSceneId )
   {
       if (nowSceneId == inputSceneId)
       {
           CheckShowBtn();
           return true;
       }
       // Ids above zones.Length + 1 are rejected; for example, with four zones, id 6 is refused.
       if( inputSceneId > Consts.zones.Length + 1 )
       {
           Utility.DebugStr("SceneId error: " + inputSceneId);
           return false;
       }
       
       SwitchScene( inputSceneId );
       // Re-applies the block state after the switch, because SwitchScene's ResetPos does not
       // change it: blocked while help is open, free otherwise.
       if( HelpManager.Instance().IsInHelp() )
       {
           BlockControl = true;
       }
       else
       {
           BlockControl = false;
       }
       return true;
   }
   
   private void SwitchScene( int sceneId )
   {
       // The old map is destroyed before the new one is instantiated, so only one map exists at a
       // time.
       if( nowScene != null )
       {
           DestroyNowScene();
       }
       
       nowSceneId = sceneId;

       // Scene ids are 1-based: id 1 loads zones[0].
       nowScene = Instantiate(LanguageManager.Instance().
           ResourceLoad(Consts.MapPrefabPath + Consts.zones[nowSceneId - 1])) as GameObject;
       Hero.Instance().ChangeCityName(nowSceneId);
       
       SpriteLink spriteLink = nowScene.GetComponent<SpriteLink>();

       // Only maps 1 to 3 have their helpBtn routed to OnClickFaqAndHelp here.
       if(sceneId == 1 ||
          sceneId == 2 ||
          sceneId == 3)
       {
           UIButton helpBtn = spriteLink.GetButton("helpBtn");
           helpBtn.scriptWithMethodToInvoke = this;
           helpBtn.methodToInvoke = "OnClickFaqAndHelp";
       }

       // The four layers must fill slots 0 to 3 in this order, bg, building, front, near, before
       // ResetPos uses them.
       cityDragController.bgTransforms[0] = spriteLink.GetTransform("bg");
       cityDragController.bgTransforms[1] = spriteLink.GetTransform("building");
       cityDragController.bgTransforms[2] = spriteLink.GetTransform("front");
       cityDragController.bgTransforms[3] = spriteLink.GetTransform("near");
       
       cityDragController.ResetPos();

       // Playing Sound.
       SoundManager.Instance().TurnOnMusic();

       // The forge-finished marker starts hidden on every freshly loaded map.
       PackedSprite isFinished = spriteLink.GetPackedSprite("forgeFinish");
       isFinished.gameObject.SetActiveRecursively(false);

       this.CheckShowBtn();
   }

   private void CheckShowBtn()
   {
       SpriteLink spriteLink = nowScene.GetComponent<SpriteLink>();
       
       // Below the level threshold, each listed building is shown only if the hero level reaches
       // its required level; for example, level 3 against a requirement of 5 hides it. At or above
       // the threshold the loop is skipped and buttons keep their prefab state.
       if(Hero.Instance().m_Info.wLevel < Consts.NeedCheckBuildingLevel )
       {
           // 建築物有等級限制的
            foreach (DictionaryEntry entry in Consts.LevelShowBuilding)
            {
                UIButton btn = spriteLink.GetButton(entry.Key as string);
                // Keys with no matching button on this map are skipped.
                if (btn == null)
                {
                }
                else if (Hero.Instance().m_Info.wLevel < (ushort)entry.Value)
                {
                    btn.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    btn.gameObject.SetActiveRecursively(true);
                }
            }
       }

       // Same rule for quest progress: a building is hidden while byQuestTaskId is below its
       // required task id.
       if( Hero.Instance().m_Prop.byQuestTaskId < Consts.NeedCheckQuestTaskId )
       {
           // 建築物有任務進度限制的
            foreach (DictionaryEntry entry in Consts.QuestTaskShowBuilding)
            {
                UIButton btn = spriteLink.GetButton(entry.Key as string);
                if (btn == null)
                {
                }
                else if (Hero.Instance().m_Prop.byQuestTaskId <
                    (byte)entry.Value)
                {
                    btn.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    btn.gameObject.SetActiveRecursively(true);
                }
            }
       }
   }
   
	public void DestroyNowScene()
	{
		if( nowScene == null )
			return;
       
		Destroy(nowScene);

        // Called after Destroy so the dropped map's resources can be released.
        Utility.UnloadAndGC();
	}
	
	#endregion
	
   #region FAQ/Help

   public void OnClickFaqAndHelp()
   {
       // An existing FAQ dialog means one is already open, so the request is ignored.
       if (faqObj)
       {
           return;
       }

       if (faqObj == null)
       {
           LoadXmlForFilling();
       }
   }

   private void LoadXmlForFilling()
   {
       string client_config_url = StoredData.Instance().GetValueByKey(Consts.Store_ClientConfigUrl);
       // The current UTC time as a query parameter makes each request URL different, so a cached
       // copy is not returned.
       string wwwPath = client_config_url
           + Consts.FaqFile + "?p=" + Utility.GetNowUTC().ToString();
       WWW www = new WWW(wwwPath);
       StartCoroutine(WaitForRequestFaq(www));

       // Input stays blocked until WaitForRequestFaq unblocks it on the html, error or success
       // path.
       BlockManager.Instance().Block();
   }

   // www loaded
   private IEnumerator WaitForRequestFaq(WWW www)
   {
       yield return www;

       if (www.error == null)
       {
           // A response containing "<html>" is taken to be a server page rather than the FAQ file
           // and is not parsed.
           if (www.text.IndexOf("<html>") != -1)
           {
               Debug.LogWarning("Recv html. WWW Text: " + www.text
                   + ". File: " + Consts.FaqFile);
               BlockManager.Instance().Unblock();
               // File not in web
           }
           else
           {
               BlockManager.Instance().Unblock();

               String fileText = www.text;
               // BOM
               Byte[] bytes = Utility.StringToBytes(fileText);
               // This array is sized three bytes short before the check, and it is only used when
               // the text starts with the three-byte UTF-8 byte order mark, which is then
               // stripped.
               Byte[] Bytes = new Byte[bytes.Length - 3];
               if (
                   (Byte)239 == bytes[0] &&
                   (Byte)187 == bytes[1] &&
                   (Byte)191 == bytes[2]
                   )
               {
                   for (int i = 0; i < bytes.Length - 3; i++)
                   {
                       Bytes[i] = bytes[i + 3];
                   }

                   fileText = Utility.BytesToString(Bytes);
               }

               ParseFaqFile(fileText);
           }
       }
       else if(www != null)
       {
           Debug.LogWarning("WWW url: " + www.url
               + ". error: " + www.error);
           BlockManager.Instance().Unblock();
       }
    }

    private void ParseFaqFile(String fileText)
   {
       System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
       // The text must be XML with a /faq/info node; its inner text becomes the dialog body.
       doc.LoadXml(fileText);
       System.Xml.XmlNode 
           node = doc.SelectSingleNode("/faq/info");
       faqText = node.InnerText;

       // The dialog prefab is instantiated once and reused if faqObj still exists.
       if (faqObj == null)
       {
           faqObj = Instantiate(Resources.Load(Consts.UIPrefabPath
               + Consts.UI_100Faq)) as GameObject;
       }
       SpriteLink spriteLink = faqObj.GetComponent<SpriteLink>();
       SpriteText spriteText = spriteLink.GetSpriteText("info");
       LanguageManager.Instance().SetSpriteText(spriteText, faqText);

       UIScrollList faq = spriteLink.GetScroll("faq");
       UIListItemContainer container = spriteLink.GetTransform("container")
           .GetComponent<UIListItemContainer>();
       // The container rescans its children so the filled text is measured before it is added to
       // the scroll list and scrolled to the first item.
       container.ScanChildren();
       faq.AddItem(container);
       faq.ScrollToItem(0, 0.5f);

       UIButton exitBtn = spriteLink.GetButton("exitBtn");
       ModuleDialogManager.Instance().ShowCustomModuleDialog(faqObj, 
           exitBtn, null);
       
       // The FAQ dialog's own help button leads on to OnClickHelp.
       UIButton helpBtn = spriteLink.GetButton("helpBtn");
       helpBtn.scriptWithMethodToInvoke = this;
       helpBtn.methodToInvoke = "OnClickHelp";
   }

   public void OnClickHelp()
   {
       // Closes the FAQ dialog first, so the help menu does not open on top of it.
       ModuleDialogManager.Instance().CloseDialog();

       if (helpObj)
       {
           return;
       }
       
       if (helpObj == null)
       {
           GameObject obj = LanguageManager.Instance()
               .ResourceLoad(Consts.UIPrefabPath + Consts.UI_62HelpMainMenu)
               as GameObject;
           helpObj = Instantiate(obj) as GameObject;
           // Placed at z -920 so it sits in front of the map.
           helpObj.transform.position = new Vector3(0, 0, -920);
       }
   }

   #endregion

    /// <summary>
    /// Returns true only when an arrow was placed; it needs a loaded map with both questBtn and
    /// challengeBtn.
    /// </summary>
    public bool NewbieGuide()
    {
        if (nowScene == null)
        {
            return false;
        }
        SpriteLink spriteLink = nowScene.GetComponent<SpriteLink>();
        UIButton btn1 = spriteLink.GetButton("questBtn");
        UIButton btn2 = spriteLink.GetButton("challengeBtn");
        if (btn1 == null)
        {
            return false;
        }
        if (btn2 == null)
        {
            return false;
        }

        SQuestTaskTemplate info = 
            ConfigInstance.Instance().GetQuestTaskById(Hero.Instance().m_Prop.byQuestTaskId);
        if (info != null)
        {
            // EP must be strictly greater than the task cost: with EP 10 and cost 10 the quest
            // arrow is not shown and the challenge rule is tried instead.
            if (Hero.Instance().EP > info.dwCostEP &&
                Hero.Instance().Level >= info.wUnlockLevel)
            {
                // 有能力解的任務
                AnimAttacher.Instance().AddChildGO(btn1.gameObject,
                    Consts.EffectPrefabPath + Consts.Effect_09HelpArrow,
                    new Vector3(0, 0, -30), new Quaternion(0, 0, 0, 0));
                // The arrow is removed from the other button, so at most one of the two shows it.
                AnimAttacher.Instance().RemoveChildGO(btn2.gameObject);
                return true;
            }
            else if (Hero.Instance().Level >= 5 &&
                     Hero.Instance().SP > 0 &&
                     Hero.Instance().HP >= 20)
            {
                // 可去嘗試
                AnimAttacher.Instance().AddChildGO(btn2.gameObject,
                    Consts.EffectPrefabPath + Consts.Effect_09HelpArrow,
                    new Vector3(0, 0, -30), new Quaternion(0, 0, 0, 0));
                AnimAttacher.Instance().RemoveChildGO(btn1.gameObject);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the guide arrow from both buttons, skipping any button the map lacks.
    /// </summary>
    public void ResetNewbieGuideWhenEnterHelp()
    {
        if (nowScene == null)
        {
            return;
        }
        SpriteLink spriteLink = nowScene.GetComponent<SpriteLink>();
        UIButton btn1 = spriteLink.GetButton("questBtn");
        UIButton btn2 = spriteLink.GetButton("challengeBtn");
        if (btn1)
        {
            AnimAttacher.Instance().RemoveChildGO(btn1.gameObject);
        }

        if (btn2)
        {
            AnimAttacher.Instance().RemoveChildGO(btn2.gameObject);
        }
    }
}
