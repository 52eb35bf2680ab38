/*
 * Sets up the world map's ten city radio buttons and switches scenes from them. Start finds the
 * buttons city01 to city10 and stores each under its scene id. It disables cities beyond the
 * hero's SceneId, selects the current scene with an arrow effect, and wires every button to
 * OnSwitchScene. It also gathers the matching scene icons and wires the close and island buttons.
 * Selecting a city loads that scene through SceneLoader and pops this panel.
 */
using UnityEngine;
using System.Collections;

public class WorldMapManager : MonoBehaviour {
	
	private const int SCENE_NUM = 10 ;
	
	/// <summary>
	/// Set in Awake, which also moves the panel to z -350.
	/// </summary>
	static WorldMapManager instance;
	
	Hashtable allIcons = new Hashtable();
	Hashtable allButtons = new Hashtable();
	
	public WorldMapManager(){
		
	}
	
	public static WorldMapManager Instance(){
		return instance;
	}
	
	void Awake () {
		instance = this;
		transform.localPosition = new Vector3(0, 0, -350);
		
	}
	
	// Use this for initialization
	void Start () {
		SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();
		string name ;
		int i = 0 ;
		int tmpId = 0 ;
		
		for(i =0 ; i < SCENE_NUM; ++i)
		{
			tmpId = i + 1 ;
			// The format pads to two digits: scene 1 gives "city01" and scene 10 gives "city10".
			name = string.Format("city{0:00}",tmpId);
		

			
			UIRadioBtn bg = spriteLink.GetRadioBtn (name);
			allButtons.Add (tmpId , bg);
			
			
			// Cities up to the hero's SceneId stay enabled; with SceneId 3, city04 to city10 are
			// disabled.
			if((byte)tmpId > Hero.Instance().SceneId)
			{
				bg.controlIsEnabled = false;
			}
			else
			{
				if((byte)tmpId == SceneLoader.Instance().NowSceneId)
				{
					bg.Value = true ;
					//tell you where the hell you are 
					GameObject arrow = AnimAttacher.Instance().AddChildGO(bg.gameObject,Consts.EffectPrefabPath +  
					                                                       Consts.Effect_04Arrow,
					                                                       new Vector3(0 , bg.height/2 , -1) ,
					                                                     new Quaternion(0,0,0,0));
					SpriteRoot arrowSprite = arrow.GetComponent<SpriteRoot>();
					// Raises the arrow by half its own height above wherever AddChildGO placed it.
					arrow.transform.localPosition = new Vector3(0 , 
					                                             arrow.transform.localPosition.y + arrowSprite.height/2 ,
					                                             -1) ;
								
				}
				else
				{
					bg.Value = false ;	
				}
			}
			

			EZValueChangedDelegate del ;
			del   = OnSwitchScene ;
			// The boxed scene id is read back by OnSwitchScene.
			bg.Data = tmpId ;
			bg.SetValueChangedDelegate(del);

					  

		}
		
		//get sceneicons
		
		for(i = 0 ; i < SCENE_NUM ; ++i)
		{
			tmpId = i + 1 ;
			string tmpName = string.Format("sceneIcon{0:00}",tmpId);
			allIcons.Add(tmpId , spriteLink.GetPackedSprite(tmpName));
		}
		
		OnShowWorldMap ();
		UIButton closeBtn = spriteLink.GetButton ("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);
		
		closeBtn = spriteLink.GetButton ("creteIsland");
		EZValueChangedDelegate func;
		func = OnClickCreteIsland;
		closeBtn.SetValueChangedDelegate (func);
	}
	
	private void OnClickCreteIsland(IUIObject sender)
	{
		UIButton btn = sender as UIButton;
		GameObject go= MoveManager.Instance().PushShowObj(btn, Resources.Load(Consts.UIPrefabPath + Consts.UI_33CreteIsland) as GameObject);
	}
	
	private void OnShowWorldMap()
	{
	}
	
	private void OnSwitchScene(IUIObject sender)
	{
		int sceneId = (int)((IEZDragDrop)sender).Data ;
		UIRadioBtn  bg = sender as UIRadioBtn;

		// Only a button being selected acts; a change to false does nothing.
		if( bg.Value == true)
		{
			LoadScene (sceneId);
			
			MoveManager.Instance().PopShowObj();
		}
		
		
	}
	
	public void LoadScene (int sceneId) {
		
		
		SceneLoader.Instance().LoadScene(sceneId);
	}
	

}
