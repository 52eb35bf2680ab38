/*
 * Runs a scripted new-player tutorial. Start builds a table of help modules, each a chain of steps
 * linked by nextStepId, and other game code then reports events that start a module or move it
 * forward. OnModuleTrigger picks the module whose level or quest-task value equals the reported
 * one, blocks normal control and passes its first step to ProcessStep, which shows a speech
 * bubble, a CG, a highlighted button or a new-button effect. Each step has a finish condition,
 * which removes its visuals, and a next condition, which builds the following step until -1 ends
 * the module. Only one module runs at a time, tracked by nowModule and nowStep, with -1 meaning
 * idle.
 */
using UnityEngine;
using System.Collections;
using System.Xml.XPath;
using System;

// Handles the new user guide
public class HelpManager : MonoBehaviour
{
	public const bool OPEN_HELP = true; // ! For debug
	
	// There are some help modules not in help database, they are
	// triggered by other means
	public const int LEVEL_UP_HELP_STEP = 1000000001;
	public const int COMPLETE_MISSION_HELP_STEP = 1000000002;
	
	/// <summary>
	/// Marker animation name. ShowIntro compares animName against this constant to treat the bubble
	/// as the player's own portrait, picking its frame from the hero's gender and race and shifting
	/// the text right. Steps use the constant rather than a literal so the comparison always
	/// matches, and the same string must also name a transform inside the intro prefab.
	/// </summary>
	public const string PlayerAnimName = "PalyerAni";
	/// <summary>
	/// Singleton reference assigned in Awake. Instance returns null until this component has woken,
	/// and if more than one HelpManager wakes, the last one to do so overwrites it.
	/// </summary>
	private static HelpManager instance;
	
	public static HelpManager Instance()
	{
		return instance;
	}
	
	/// <summary>
	/// Largest condValue among the registered level-triggered modules, kept up to date by
	/// AddNewModule. OnModuleTrigger uses it to drop level reports above every module without
	/// scanning the table. With the data from Start it ends at 30, so a level 31 report returns at
	/// once.
	/// </summary>
	private int maxHelpLevel;
	/// <summary>
	/// Task-trigger counterpart of maxHelpLevel. With the modules registered in Start the largest
	/// task value is 91, so any quest task id above 91 is rejected before the module table is
	/// scanned.
	/// </summary>
	private int maxHelpQuestTaskId;
	
	private string buttonAnimPath = Consts.EffectPrefabPath + Consts.Effect_05BtnFlash;
	
	/// <summary>
	/// Id of the running module, or -1 when no tutorial is active. Every trigger handler checks it
	/// first. Once it is set, OnModuleTrigger refuses a second module until FinishHelpModule or a
	/// -1 step resets it.
	/// </summary>
	private int nowModule = -1;
	/// <summary>
	/// Key of the current step inside modules[nowModule].steps. ProcessStep writes it before doing
	/// anything else, so even a step that fails to build stays current until FinishHelpModule
	/// resets it to -1.
	/// </summary>
	private int nowStep = -1;
	
	/// <summary>
	/// Speech bubble that ShowIntro creates from the help-intro prefab and parents to this manager.
	/// At most one exists, because ShowIntro, FinishNowStep and FinishHelpModule all destroy it
	/// before it is replaced or when the step ends.
	/// </summary>
	private GameObject introShowObj;
	
	/// <summary>
	/// Dim layer that is shown only for introduce-only steps and hidden again whenever a step
	/// finishes or the module ends.
	/// </summary>
	private PackedSprite grayBG;
	/// <summary>
	/// Button from this prefab's SpriteLink that turns a tap into a Cond_TouchScreen report through
	/// OnClickScreenBtn. It is shown only while a module runs, so taps reach the help flow only
	/// during a tutorial.
	/// </summary>
	private UIButton screenBtn;
	
	/// <summary>
	/// Button the current step points at. Button and radio-button steps lift it and hook
	/// OnButtonClick to it, and new-button steps play an effect on it. It is cleared when the step
	/// finishes, and ResetBtnPosition treats null as nothing to restore.
	/// </summary>
	private AutoSpriteControlBase nowBtn;
	
	/// <summary>
	/// Maps each lifted button to the world position it had before SetBtnPosition moved it, so
	/// ResetBtnPosition can put it back. Keys are the button objects themselves, and an entry lives
	/// only from SetBtnPosition until the matching reset.
	/// </summary>
	private Hashtable originalPositionsOfBtn = new Hashtable();
	
	/// <summary>
	/// Last CG object created by a Content_CG step. A new CG step destroys the previous one first,
	/// so this manager keeps at most one alive.
	/// </summary>
	private GameObject CGObj;
	
	/// <summary>
	/// All registered modules, keyed by moduleId. AddNewModule fills it, OnModuleTrigger scans its
	/// values, and the step handlers look up modules[nowModule]. Because Hashtable.Add rejects a
	/// duplicate key, two modules with the same id cannot both be registered.
	/// </summary>
	public Hashtable modules = new Hashtable();
	
	/// <summary>
	/// The singleton is set in Awake rather than Start, so other objects' Start methods in the same
	/// scene can already reach Instance().
	/// </summary>
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// True while a module is running. InsertStep uses it to refuse steps when no tutorial is
	/// active, and NeedTrigger returns the same value.
	/// </summary>
	public bool IsInHelp()
	{
		return nowModule != -1;
	}
	
	/// <summary>
	/// Sets up the overlay pieces, then builds every help module from hard-coded data. Each module
	/// gets a trigger condition and a first step id, and each step is keyed by stepId in
	/// module.steps. Order inside a module comes only from nextStepId, so ids need not be
	/// consecutive or ascending. A stepId must be unique within its module, and a nextStepId must
	/// name another key in the same module or be -1 to end it.
	/// </summary>
	void Start ()
	{
		// Places the whole help layer at local z -900. The gray layer, lifted buttons and CG
		// objects are all positioned relative to this depth.
		transform.localPosition = new Vector3(0f, 0f, -900f);
		SpriteLink myLink = gameObject.GetComponent<SpriteLink>();
		
		// The gray layer sits 30 units above the manager on local z. SetBtnPosition later puts
		// highlighted buttons one unit below the manager's z, which gives them a lower z than this
		// layer.
		grayBG = myLink.GetPackedSprite("grayBG");
		grayBG.transform.localPosition = new Vector3(0f, 0f, 30f);
		grayBG.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// The click is routed by method name, so renaming OnClickScreenBtn would quietly stop taps
		// from reaching the help flow.
		screenBtn = myLink.GetButton("screenBtn");
		screenBtn.scriptWithMethodToInvoke = this;
		screenBtn.methodToInvoke = "OnClickScreenBtn";
		screenBtn.SetKomAudioDelegate(null);
		// Stays hidden until OnModuleTrigger starts a module, and FinishHelpModule hides it again.
		screenBtn.Hide(true);
		
		HideGrayBG();

		// ! Hard code
		
		// Create Data
		HelpModule module;
		HelpStep step;
		
		// ----------- Level 1 home------------
		
		module = new HelpModule();
		// Module 0 is triggered by a level-1 report and is entered at step 100, the opening CG.
		module.moduleId = 0;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 1;
		module.firstStepId = 100;
		
		step = new HelpStep();
		step.stepId = 100;
		// CG step: ProcessStep instantiates this prefab path. Both conditions are
		// Cond_AnimationEnd, so one animation-end report first removes the step's visuals, and on
		// a first play also runs the isFirstPlay block in OnFinishStepTrigger. It then moves the
		// module on to step 104.
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.AnimPrefabPath	+ Consts.Anim_15OpeningCG;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 104;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.introduce";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "house";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 101;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 101;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.introduce1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Village";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 102;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 102;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.quest";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 103;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 103;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.doQuest";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 104;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 104;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.doQuest6";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 105;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 105;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.doQuest1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 106;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 106;
		// Content_ShowNewBuilding finds questBtn in the current city scene, plays the new-button
		// effect on it and completes on its own. OnShowNewBtnComplete reports Cond_ShowNewBtnEnd,
		// which matches both conditions, and the module moves to step 1.
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		step.content.btnName = "questBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.doQuest2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		// Highlights questBtn in the city. The click removes the step's visuals, but the module
		// stays on this step until a Cond_PanelSwitchOn report arrives, which then builds step 3
		// against the newly opened panel.
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "questBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		// Looks for doBtn inside the taskInfo child transform of the open move panel. The step
		// finishes on the click but only advances on a Cond_ProtoRecv whose value equals the
		// quest-task-do acknowledgment id. A receipt of any other message fails the equality test
		// in OnStepTrigger, and the matching one reaches nextStepId -1, which ends the module.
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanelSubTransform;
		step.content.subTransformName = "taskInfo";
		step.content.btnName = "doBtn";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ProtoRecv;
		step.nextStepCond.condValue = EN_CliProto_MessageId.GCID_QUEST_TASK_DO_ACK;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		// Registers the module and, because it is level-triggered, raises maxHelpLevel to 1 if it
		// is still lower.
		AddNewModule(module);
		
		// ------- Quest complete ------
		module = new HelpModule();
		// Module 10 is started by a quest-task report with value 2. Following nextStepId from step
		// 0, the path is 0, 4, 5, 6, 7, 8, 9, 10, 11, and then the module ends.
		module.moduleId = 10;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 2; // After player accepted mission	
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.firstWin";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.backCity1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.firstChallenge";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.firstChallenge1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		// closeBtn on the move panel that is still open. Both conditions are button clicks, so the
		// click alone advances to step 5. The task branch of OnModuleTrigger does not close move
		// panels, which keeps this panel available.
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		step.content.btnName = "challengeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 6;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 6;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.goChallenge";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 7;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 7;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "challengeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 8;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 8;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.goChallenge1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 9;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 9;
		step.content.contentType = HelpContentType.Content_Button;
		// Button in the first row (index 0) of the challengesList scroll list in the open move
		// panel. After the click clears the highlight, the step waits for a Cond_AnimationEnd
		// report before step 10 is built.
		step.content.btnFrom = ButtonFrom.ButtonFrom_ScrollList;
		step.content.scrollListName = "challengesList";
		step.content.scrollListIndex = 0;
		step.content.btnName = "pkBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 10;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 10;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.goChallenge4";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 11;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 11;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module0.goChallenge5";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);

		AddNewModule(module);
		
		// ----------- Level 2 Point up ----------------
		
		module = new HelpModule();
		// Module 2 is started by quest task 4 and follows the path 0, 2, 3, 4, 5, 6. Step 4 waits
		// for a module dialog to open, so that step 6 can find addMaxEP inside
		// ModuleDialogManager's current dialog.
		module.moduleId = 2;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 4;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "OldMan";
		step.content.introduceStrId = "help.module2.profile";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = PlayerAnimName;
		step.content.introduceStrId = "help.module2.upgrade1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		// iconBtn comes from the main menu. The Cond_PanelSwitchOn report that follows the click
		// builds step 3 with the opened panel in place.
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "iconBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "OldMan";
		step.content.introduceStrId = "help.module2.addpoint";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "serPoint";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		// serPoint is looked up in the panel opened by iconBtn. After the click, the module waits
		// for a module dialog to open rather than a panel.
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "OldMan";
		step.content.introduceStrId = "help.module2.addpoint1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 6;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 6;
		step.content.contentType = HelpContentType.Content_Button;
		// The button is read from ModuleDialogManager's NowDialog, so this step relies on step 4
		// advancing only on Cond_ModuleDialogOpen. Any exception while it is built is caught in
		// ProcessStep and ends the module.
		step.content.btnFrom = ButtonFrom.ButtonFrom_ModuleDialog;
		step.content.btnName = "addMaxEP";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 3 Point up ----------------
		
		module = new HelpModule();
		// Module 17 is started by quest task 13 and runs 0, 2, 3, 4: an intro, the main-menu
		// iconBtn, serPoint in the opened panel, then a closing intro once the dialog opens.
		module.moduleId = 17;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 13;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module17.profile";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "iconBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "serPoint";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module17.addpoint1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 4 Skill ----------------
		
		module = new HelpModule();
		// Module 3 is triggered at level 12 and runs 0 through 4 in order: an intro, the skillBtn
		// hotkey effect, skillBtn itself, the first practiceBtn in skillList, then a closing
		// intro.
		module.moduleId = 3;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 12;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module3.firstSkill";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		// Content_ShowNewHotKey closes move panels and dialogs, takes skillBtn from the main menu,
		// activates and rescales it, and then waits for the effect to report its end.
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "skillBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "skillBtn";
		// A button step can also carry text. ProcessStep shows the bubble without the small arrow
		// and then highlights the button.
		step.content.introduceStrId = "help.module3.firstSkill1";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_ScrollList;
		step.content.scrollListName = "skillList";
		step.content.scrollListIndex = 0;
		step.content.btnName = "practiceBtn";
		step.content.introduceStrId = "help.module3.skillPractice";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module3.skillPractice1";
		step.content.animName = "Lola";
		step.content.showPos = new Vector3(200f, 300f, 0f);
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);

		AddNewModule(module);
		
		// --------- Level 5 Friend-----------
		
		module = new HelpModule();
		// Module 4 is triggered at level 5 and entered at step 2, the friendBtn hotkey effect,
		// followed by steps 3 and 4. Step 4 ends the module only when a panel reports switching on
		// after the search click.
		module.moduleId = 4;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 5;
		module.firstStepId = 2;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module4.Friend";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module4.Friend1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "friendBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "friendBtn";
		step.content.introduceStrId = "help.module4.Friend2";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "search";
		step.content.introduceStrId = "help.module4.Friend3";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);

		AddNewModule(module);
		
		// ------- Level 6 Mercenary --------
		
		module = new HelpModule();
		// Module 5 is triggered at level 9 and entered at step 100. Ids in the 100 range
		// interleave with low ids: 100, 101, 102, 2, 103, 4, 5, 104, 6, 107, 7. Steps are looked
		// up by key, so numeric order never matters.
		module.moduleId = 5;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 9;
		module.firstStepId = 100;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.firstMercenary";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 100;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 100;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "hireBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 101;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 101;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 102;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 102;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "hireBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first1";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 103;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 103;
		// Radio-button steps accept only ButtonFrom_MovePanel, and ProcessStep logs and returns
		// false for any other source, which ends the module. hireMorebtn is fetched with
		// GetRadioBtn rather than GetButton.
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "hireMorebtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first2";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first3";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first4";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 104;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 104;
		step.content.contentType = HelpContentType.Content_Button;
		// First row of the hireMore scroll list. ProcessStep checks the list type, so a
		// UIScrollList2D is indexed with its own GetItem.
		step.content.btnFrom = ButtonFrom.ButtonFrom_ScrollList;
		step.content.scrollListName = "hireMore";
		step.content.scrollListIndex = 0;
		step.content.btnName = "hireBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 6;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 6;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first5";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 107;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 107;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "myHireBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 7;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 7;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module5.first6";
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 7 New city --------
		
		module = new HelpModule();
		// Module 8 is started by quest task 11 and runs steps 0 through 7 in order: three intros,
		// closing the move panel, the map button, a CG, then selecting city02.
		module.moduleId = 8;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 11;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module8.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module8.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module8.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		// The next condition is Cond_PanelSwitchOff. The click clears the highlight, and the
		// module stays here until a panel-off report arrives.
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module8.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 6;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 6;
		step.content.contentType = HelpContentType.Content_CG;
		// This CG comes from the effect prefab folder. ProcessStep loads any cgName through
		// Resources.Load, so the path only has to resolve to a prefab.
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_20CG01;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 7;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 7;
		// city02 must be a radio button on the panel that the mapBtn click in step 5 opened, since
		// radio buttons are read from MoveManager's current panel.
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city02";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 10 New Equipment ----------------
			
		module = new HelpModule();
		// Module 9 is triggered at level 13 and runs 0, 110, 1, 2, 3, 100, 101, 4, 5, 12. The
		// steps are two intros, the shop building effect, shopBtn, three intros, slotBtn00, the
		// produce1 button on the first forging item, and a last intro.
		module.moduleId = 9;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 13;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 110;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 110;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		step.content.btnName = "shopBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "shopBtn";
		step.content.introduceStrId = "help.module9.questequip2";
		step.content.showPos = new Vector3(150f, 200f, 0f);
		step.content.animName = "OldMan";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip3";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "Blacksmith";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 100;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 100;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip4";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 101;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 101;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip5";
		step.content.showPos = new Vector3(100f, -50f, 0f);
		step.content.animName = "Blacksmith";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "slotBtn00";
		step.content.introduceStrId = "help.module9.questequip6";
		step.content.showPos = new Vector3(100f, -50f, 0f);
		step.content.animName = "Blacksmith";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_Button;
		// ButtonFrom_ForgingSelect reads the list from Forging.SelectEquipPanel instead of the
		// move panel. If that panel is null, ProcessStep logs and the module ends. Here
		// scrollListName names the list inside that panel.
		step.content.btnFrom = ButtonFrom.ButtonFrom_ForgingSelect;
		step.content.scrollListName = "scrollList";
		step.content.scrollListIndex = 0;
		step.content.btnName = "produce1";
		step.content.introduceStrId = "help.module9.questequip7";
		step.content.showPos = new Vector3(180f, 200f, 0f);
		step.content.animName = "Blacksmith";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 12;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 12;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module9.questequip13";
		step.content.showPos = new Vector3(100f, -50f, 0f);
		step.content.animName = "Blacksmith";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 11 Daily Quest ----------------
		
		module = new HelpModule();
		// Module 11 is started by quest task 14. It shows an intro, closes the move panel and
		// waits for it to report closed, plays the daily-quest building effect, highlights that
		// button, then shows a closing intro.
		module.moduleId = 11;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 14;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module11.DailyQuest";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		// Because this waits for Cond_PanelSwitchOff after the click, step 2's building effect
		// starts only once a panel reports it has closed.
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		step.content.btnName = "dailyQuestBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "dailyQuestBtn";
		step.content.introduceStrId = "help.module11.DailyQuest1";
		step.content.showPos = new Vector3(-150f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module11.DailyQuest2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 12 issuingTask ----------------
		
		module = new HelpModule();
		// Module 12 is started by quest task 18 and has the same shape as module 11, with arenaBtn
		// in place of dailyQuestBtn.
		module.moduleId = 12;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 18;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module12.Arena";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		step.content.btnName = "arenaBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "arenaBtn";
		step.content.introduceStrId = "help.module12.Arena1";
		step.content.showPos = new Vector3(150f, 250f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module12.Arena2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 13 guild ----------------
		module = new HelpModule();
		// Module 13 is triggered at level 17 and runs an intro, the guildBtn hotkey effect,
		// guildBtn itself, then a closing intro.
		module.moduleId = 13;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 17;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module13.Guild";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "guildBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "guildBtn";
		step.content.introduceStrId = "help.module13.Guild1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module13.Guild2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);

		
		
		// ----------- Level 14 New city ----------------
		module = new HelpModule();
		// Module 14 is started by quest task 21. It uses the six-step pattern that modules 15, 16,
		// 19, 20, 21, 22 and 23 repeat: a character intro, the player's reply, closing the move
		// panel, the map button, a CG, then a city radio button. Only the task value, texts,
		// characters, CG prefab and city button name change.
		module.moduleId = 14;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 21;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module14.newcity";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		// This name must match a transform inside the intro prefab. ShowIntro logs "Anim not
		// found" when it does not.
		step.content.animName = "10AresAniAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module14.newcity1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module14.newcity2";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "10AresAniAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module14.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "10AresAniAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_22CG02;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		// city03 is read from the move panel that is current after the CG ends, which is the panel
		// opened by the mapBtn click in step 3.
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city03";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);

		
		
		// ----------- Level 15 New city ----------------
		module = new HelpModule();
		// Module 15 is started by quest task 31 and follows the module 14 pattern, ending on
		// city04.
		module.moduleId = 15;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 31;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module15.newcity";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "11AtlasAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module15.newcity1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module15.newcity2";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "11AtlasAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module15.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "11AtlasAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_23CG03;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city04";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);

		
		
		// ----------- Level 16 New city ----------------
		module = new HelpModule();
		// Module 16 is started by quest task 41 and follows the same pattern, ending on city05.
		module.moduleId = 16;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 41;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module16.newcity";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "15ErinyesAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module16.newcity1";
		step.content.showPos = new Vector3(-150f, 50f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module16.newcity2";
		step.content.showPos = new Vector3(150f, 50f, 0f);
		step.content.animName = "15ErinyesAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module16.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_24CG04;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city05";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 19 New city ----------------
		module = new HelpModule();
		// Module 19 is started by quest task 51 and follows the same pattern, ending on city06.
		module.moduleId = 19;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 51;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module19.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "17OceanusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module19.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module19.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "17OceanusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module19.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_25CG05;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city06";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 20 New city ----------------
		module = new HelpModule();
		// Module 20 is started by quest task 61 and follows the same pattern, ending on city07.
		module.moduleId = 20;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 61;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module20.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "16HyperionAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module20.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module20.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "16HyperionAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module20.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_26CG06;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city07";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 21 New city ----------------
		module = new HelpModule();
		// Module 21 is started by quest task 71 and follows the same pattern, ending on city08.
		module.moduleId = 21;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 71;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module21.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "12CerberusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module21.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module21.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "12CerberusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module21.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_27CG07;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city08";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 22 New city ----------------
		module = new HelpModule();
		// Module 22 is started by quest task 81 and follows the same pattern, ending on city09.
		module.moduleId = 22;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 81;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module22.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "12CerberusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module22.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module22.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "12CerberusAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module22.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_28CG08;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city09";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 23 New city ----------------
		module = new HelpModule();
		// Module 23 is started by quest task 91 and ends on city10. It has the largest task value,
		// so after Start maxHelpQuestTaskId is 91.
		module.moduleId = 23;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 91;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module23.newcity";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "14DeatyAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module23.newcity1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.content.introduceStrId = "help.module23.newcity2";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "14DeatyAni";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOff;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.content.introduceStrId = "help.module23.newcity3";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = PlayerAnimName;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_CG;
		step.content.cgName = Consts.EffectPrefabPath + Consts.Effect_29CG09;
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "city10";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ------------ Level 18 Fuben ---------------------
		
		module = new HelpModule();
		// Module 18 is started by quest task 12. It shows an intro, closes the move panel, plays
		// the activityBtn hotkey effect, highlights activityBtn, shows an intro, and ends on the
		// first row of acList.
		module.moduleId = 18;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 12;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module18.fuben";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		// The next condition is the click itself, so the module moves on without waiting for the
		// panel to report closed, unlike the Cond_PanelSwitchOff wait in modules 11 and 12.
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "activityBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "activityBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module18.fuben1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_ScrollList;
		// This is the last step: the module ends when a panel switches on after the first acList
		// button is clicked.
		step.content.scrollListName = "acList";
		step.content.scrollListIndex = 0;
		step.content.btnName = "btn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		
		// ----------- Level 24 Baoxiang ----------------
		
		module = new HelpModule();
		// Module 24 is triggered at level 10 and runs an intro, itemBtn on the main menu, then a
		// closing intro once its panel opens.
		module.moduleId = 24;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 10;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module24.baoxiang";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "itemBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.introduceStrId = "help.module24.baoxiang1";
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 25 Skill ----------------
		
		module = new HelpModule();
		// Module 25 is triggered at level 16 and runs 0, 2, 3: an intro, skillBtn, then a closing
		// intro.
		module.moduleId = 25;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 16;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module25.Skill";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "skillBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module25.Skill1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 26 Honour ----------------
		
		module = new HelpModule();
		// Module 26 is triggered at level 20 and runs 0, 2, 3, 4, 5, 6, 7, 8, 9. The steps are two
		// intros, mapBtn, creteIsland, honorShopBtn, an intro, the first item of scrollList,
		// buyBtn in the dialog that opens, then a closing intro.
		module.moduleId = 26;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 20;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module26.honour";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module26.honour1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "mapBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		// Steps 3, 4 and 5 each wait for the next panel to report it switched on, so each lookup
		// runs against the move panel that the previous click opened.
		step.content.btnName = "creteIsland";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 5;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 5;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "honorShopBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 6;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 6;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module26.honour2";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 7;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 7;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_ScrollList;
		step.content.scrollListName = "scrollList";
		step.content.scrollListIndex = 0;
		step.content.btnName = "btn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ModuleDialogOpen;
		step.nextStepId = 8;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 8;
		step.content.contentType = HelpContentType.Content_Button;
		// buyBtn is read from the dialog whose opening step 7 waited for through
		// Cond_ModuleDialogOpen.
		step.content.btnFrom = ButtonFrom.ButtonFrom_ModuleDialog;
		step.content.btnName = "buyBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 9;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 9;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module26.honour3";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);

		// ------------ Level 27 Heihedan -----------------
		
		module = new HelpModule();
		// Module 27 is triggered at level 15 and runs an intro, the giftBtn hotkey effect, then a
		// closing intro.
		module.moduleId = 27;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 15;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module27.Treasureexp";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		// Content_ShowNewHotKey always reads from the main menu, so this btnFrom value does not
		// change where giftBtn is looked up.
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "giftBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module27.Treasureexp1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 28 Zeus ----------------
		
		module = new HelpModule();
		// Module 28 is triggered at level 30, the highest level value, so after Start maxHelpLevel
		// is 30.
		module.moduleId = 28;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 30;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module28.zeus";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "activityBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module28.zeus1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// ----------- Level 29 Athena ----------------
		
		module = new HelpModule();
		// Module 29 is started by quest task 15. It runs an intro, closes the panel on click,
		// plays the faneBtn building effect, highlights faneBtn, then shows a closing intro.
		module.moduleId = 29;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Task;
		module.moduleCond.condValue = 15;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module29.athena";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		step.content.btnName = "closeBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_ShowNewBuilding;
		// ShowNewBuilding ignores btnFrom and always searches the current city scene.
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "faneBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_City;
		step.content.btnName = "faneBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module29.athena1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
		
		// -------------- Level 30 7 ------------------
		
		module = new HelpModule();
		// Module 30 is triggered at level 7. It runs an intro, the activityBtn hotkey effect,
		// activityBtn itself, the target radio button in the opened panel, then a closing intro.
		module.moduleId = 30;
		module.moduleCond.condType = HelpModuleTriggerConditionType.Cond_Level;
		module.moduleCond.condValue = 7;
		module.firstStepId = 0;
		
		step = new HelpStep();
		step.stepId = 0;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module30.dailytarget";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = 1;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 1;
		step.content.contentType = HelpContentType.Content_ShowNewHotKey;
		step.content.btnName = "activityBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		step.nextStepId = 2;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 2;
		step.content.contentType = HelpContentType.Content_Button;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MainUI;
		step.content.btnName = "activityBtn";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_PanelSwitchOn;
		step.nextStepId = 3;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 3;
		step.content.contentType = HelpContentType.Content_RadioButton;
		step.content.btnFrom = ButtonFrom.ButtonFrom_MovePanel;
		// target is looked up with GetRadioBtn in the panel that the activityBtn click in step 2
		// opened.
		step.content.btnName = "target";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
		step.nextStepId = 4;
		
		module.steps.Add(step.stepId, step);
		
		step = new HelpStep();
		step.stepId = 4;
		step.content.contentType = HelpContentType.Content_IntroduceOnly;
		step.content.showPos = new Vector3(0f, 100f, 0f);
		step.content.animName = "Lola";
		step.content.introduceStrId = "help.module30.dailytarget1";
		step.finishStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepCond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		step.nextStepId = -1;
		
		module.steps.Add(step.stepId, step);
		
		AddNewModule(module);
	}
	
	/// <summary>
	/// Registers a module and raises the matching upper bound that OnModuleTrigger checks.
	/// condValue is unboxed to int, so a module condition must carry a boxed int. Modules with any
	/// other condType are stored without changing a bound. For example, registering level modules
	/// 1, 12 and 5 in that order leaves maxHelpLevel at 12.
	/// </summary>
	public void AddNewModule(HelpModule aModule)
	{
		if (aModule.moduleCond.condType == HelpModuleTriggerConditionType.Cond_Level)
		{
			if (maxHelpLevel < (int)aModule.moduleCond.condValue)
				maxHelpLevel = (int)aModule.moduleCond.condValue;
		}
		else if (aModule.moduleCond.condType == HelpModuleTriggerConditionType.Cond_Task)
		{
			if (maxHelpQuestTaskId < (int)aModule.moduleCond.condValue)
				maxHelpQuestTaskId = (int)aModule.moduleCond.condValue;
		}
		
		// moduleId is the Hashtable key, so a duplicate id throws here, after the bound above has
		// already been raised.
		modules.Add(aModule.moduleId, aModule);
	}
	
	/// <summary>
	/// Same test as IsInHelp: true while nowModule holds a module id.
	/// </summary>
	public bool NeedTrigger()
	{
		if (nowModule != -1)
			return true;
		return false;
	}
	
	/// <summary>
	/// Starts a module when a level-up or quest-task report matches one exactly, and cond.condValue
	/// must be a boxed int. The value is first checked against the upper bound from AddNewModule,
	/// then each module is scanned for the same condType and an equal value. The first match
	/// becomes nowModule, popups and animations are closed, control is blocked, the tap catcher is
	/// shown and the first step is built. A report that matches no module changes nothing.
	/// </summary>
	public void OnModuleTrigger(HelpModuleTriggerCondition cond)
	{
		// Limit: only 1 Module trigger
		if (nowModule != -1)
			return;
		
		switch (cond.condType)
		{
		case HelpModuleTriggerConditionType.Cond_Level:
		{
			// For example, a level 31 report with maxHelpLevel at 30 returns here without a scan,
			// while a level 8 report passes this check, matches no module and falls through to
			// break.
			if ((int)cond.condValue > maxHelpLevel)
				return;
			
			// Hashtable order is unspecified, so if two modules shared a condition only one of
			// them could ever start. In the data from Start, each level value and each task value
			// belongs to exactly one module.
			foreach (HelpModule module in modules.Values)
			{
				if (module.moduleCond.condType == HelpModuleTriggerConditionType.Cond_Level &&
					(int)cond.condValue == (int)module.moduleCond.condValue)
				{
					// nowModule is set before any cleanup, so a module trigger arriving during the
					// calls below is already refused by the guard at the top.
					nowModule = module.moduleId;
					
					// ! Move the quset anim to the new quset hotkey POS. Hard Code
					if (SceneLoader.Instance())
					{
						SceneLoader.Instance().ResetNewbieGuideWhenEnterHelp();
					}
					
					// Close all popups in case they mess up with help process
					MoveManager.Instance().CloseAll();
					// Level-triggered modules close every move panel (the CloseAll call just
					// above), then the current dialog, the quest and daily-task animations and the
					// experience gift animation.
					ModuleDialogManager.Instance().CloseDialog();
					QuestTask.DestroyAnimStatic();
					DailyTask.DestroyAnimStatic();
					Hero.Instance().CloseExpGiftAnim();
					
					// Only when the main menu exists is ShowHotKeys called on its hotKey child's
					// MainUIController, before any step fetches main-menu buttons.
					if (Hero.Instance().MainMenuObj)
					{
						SpriteLink link = Hero.Instance().MainMenuObj.GetComponent<SpriteLink>() as SpriteLink;
						Transform hotKey = (Transform)link.GetTransform("hotKey");
						MainUIController hotKeyControl = (MainUIController)hotKey.GetComponent("MainUIController");
						hotKeyControl.ShowHotKeys();
					}
					
					// Control stays blocked until FinishHelpModule. The tap catcher is shown next
					// so screen touches reach OnClickScreenBtn.
					SceneLoader.Instance().BlockControl = true;
					screenBtn.Hide(false);
					// ProcessStep returns false when the first step's target cannot be found.
					// Finishing here undoes the blocking and the overlay set up above.
					if (!ProcessStep(module.firstStepId))
						FinishHelpModule();
					
					return;
				}
			}
			break;
		}
		
		case HelpModuleTriggerConditionType.Cond_Task:
		{
			// For example, with the data from Start, quest task 91 passes this check and starts
			// module 23, while task 92 returns here.
			if ((int)cond.condValue > maxHelpQuestTaskId)
				return;
			
			foreach (HelpModule module in modules.Values)
			{
				if (module.moduleCond.condType == HelpModuleTriggerConditionType.Cond_Task &&
					(int)cond.condValue == (int)module.moduleCond.condValue)
				{
					nowModule = module.moduleId;

					if (SceneLoader.Instance())
					{
						SceneLoader.Instance().ResetNewbieGuideWhenEnterHelp();
					}
					
					// Close all popups in case they mess up with help process
					ModuleDialogManager.Instance().CloseDialog();
					// Unlike the level branch, this one does not call MoveManager.CloseAll, so a
					// panel open at trigger time stays open. The task modules that begin by
					// clicking closeBtn on the move panel depend on this, because
					// ButtonFrom_MovePanel fails when NowPanel is null.
					QuestTask.DestroyAnimStatic();
					DailyTask.DestroyAnimStatic();
					Hero.Instance().CloseExpGiftAnim();
					SceneLoader.Instance().BlockControl = true;
					

					if (Hero.Instance().MainMenuObj)
					{
						SpriteLink link = Hero.Instance().MainMenuObj.GetComponent<SpriteLink>() as SpriteLink;
						Transform hotKey = (Transform)link.GetTransform("hotKey");
						MainUIController hotKeyControl = (MainUIController)hotKey.GetComponent("MainUIController");
						hotKeyControl.ShowHotKeys();
					}
					screenBtn.Hide(false);
					if (!ProcessStep(module.firstStepId))
						FinishHelpModule();
					
					return;
				}
			}
			break;
		}
		
		default:
			break;			
		}
	}
	
	/// <summary>
	/// Moves the running module to its next step when cond matches the current step's nextStepCond.
	/// A null condValue on the step lets any value of the right type pass; otherwise the reported
	/// value is unboxed and compared as an int, so the reporter must supply a boxed int or enum.
	/// nextStepId -1 ends the module, and so does a failed ProcessStep. A report of any other
	/// condType is ignored and the step keeps waiting.
	/// </summary>
	public void OnStepTrigger(HelpStepTriggerCondition cond)
	{
		if (nowModule == -1)
			return;

		// Both lookups assume nowStep is a key in the running module's steps. ProcessStep sets it
		// before building anything.
		HelpModule module = modules[nowModule] as HelpModule;
		HelpStep step = module.steps[nowStep] as HelpStep;
		
		if (cond.condType == step.nextStepCond.condType)
		{
			// For example, module 0 step 3 has a Cond_ProtoRecv next condition holding the
			// quest-task-do acknowledgment id, so a receipt of any other message id fails this
			// test and the step keeps waiting.
			if (step.nextStepCond.condValue == null || 
				(step.nextStepCond.condValue != null && (int)cond.condValue == (int)step.nextStepCond.condValue))
			{
				if (step.nextStepId == -1)
				{
					FinishHelpModule();
				}
				else
				{
					// A false result means the next step's target was not found, so the module is
					// ended rather than left on a step with nothing to act on.
					if (!ProcessStep(step.nextStepId))
					{
						FinishHelpModule();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the running module and restores the scene. A lifted button goes back to its saved
	/// position, the state returns to idle, the tap catcher is hidden, control is unblocked, and
	/// the gray layer and bubble are removed. It runs after the last step, after a failed step, and
	/// from ProcessStep's catch.
	/// </summary>
	public void FinishHelpModule()
	{
		// Runs first so a button still lifted by the current step returns to its stored position;
		// it uses nowBtn as the lookup key.
		ResetBtnPosition();
		
		// The state goes back to idle before the overlay is removed, so IsInHelp is false from
		// here on and step reports are ignored until a new module starts.
		nowModule = -1;
		nowStep = -1;
		
		screenBtn.Hide(true);
		// OnModuleTrigger is the only place in this class that raises BlockControl, and this is
		// the only place that lowers it.
		SceneLoader.Instance().BlockControl = false;
		
		HideGrayBG();
		
		if (introShowObj != null)
			Destroy(introShowObj);
	}
	
	/// <summary>
	/// Removes the current step's visuals when cond matches its finishStepCond, using the same
	/// null-matches-any rule as OnStepTrigger. nowStep is left unchanged, so a step whose finish
	/// and next conditions differ stays current, with its visuals cleared, until OnStepTrigger sees
	/// the next condition. The handlers in this class call it before OnStepTrigger, so the cleanup
	/// applies to the old step and not to the one ProcessStep is about to build.
	/// </summary>
	public void OnFinishStepTrigger(HelpStepTriggerCondition cond)
	{
		if (nowModule == -1)
			return;
		
		HelpModule module = modules[nowModule] as HelpModule;
		HelpStep step = module.steps[nowStep] as HelpStep;
		
		if (cond.condType == step.finishStepCond.condType)
		{
			if (step.finishStepCond.condValue == null ||
				(step.finishStepCond.condValue != null && (int)cond.condValue == (int)step.finishStepCond.condValue))
			{
				FinishNowStep();
				
				// Only a step that finishes on Cond_AnimationEnd can reach the first-play block
				// below, and in the data from Start that means a CG step.
				if (cond.condType == HelpStepTriggerConditionType.Cond_AnimationEnd)
				{ 
					// ! In case help is finished, and then player connected to center server
					// and cannot recv the protocol which can finish the step
					// So the server resets client help step
					if (GMNetManager.Instance().isFirstPlay)
					{
						// The flag is cleared before OnPrepareComplete is called, so later CG
						// endings skip the call.
						GMNetManager.Instance().isFirstPlay = false;
						Hero.Instance().OnPrepareComplete();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Puts an extra step in front of the current one. The inserted step is added to the running
	/// module, its nextStepId is pointed at the current step, and it is built immediately, so once
	/// its next condition fires the flow returns to the step that was showing. The call is ignored
	/// when no module runs, and the inserted stepId must not already be a key in that module.
	/// </summary>
	public void InsertStep(HelpStep insertedStep)
	{
		if (!IsInHelp())
			return;
		
		HelpModule module = modules[nowModule] as HelpModule;
		// This overwrites whatever nextStepId the caller had set on the inserted step.
		insertedStep.nextStepId = nowStep;
		
		module.steps.Add(insertedStep.stepId, insertedStep);
		
		ProcessStep(insertedStep.stepId);
	}

	/// <summary>
	/// Makes stepId current and builds its content. Returns false when the target panel, list row
	/// or button cannot be found, and callers respond by finishing the module. Returns true after a
	/// normal build, after reaching -1, and after an exception; in that last case the catch block
	/// has already finished the module, so callers do not call FinishHelpModule again.
	/// </summary>
	private bool ProcessStep(int stepId)
	{
		try
		{
			nowStep = stepId;
			
			// A -1 id idles the manager by clearing nowModule. OnStepTrigger handles a -1
			// nextStepId itself through FinishHelpModule instead of passing it here.
			if (nowStep == -1)
			{
				nowModule = -1;
				return true;
			}
			
			if (nowModule == -1)
			{
				return true;
			}
			
			HelpModule module = modules[nowModule] as HelpModule;
			HelpStep step = module.steps[nowStep] as HelpStep;

			switch (step.content.contentType)
			{
			case HelpContentType.Content_CG:
			{
				// Only one CG object is kept, so any previous one is destroyed before the new
				// prefab loads. The CG is placed at local z -950, 50 below the manager's -900, and
				// the music is switched off. The step advances only when a Cond_AnimationEnd
				// report reaches the finish and next handlers.
				if(CGObj) 
				{
					Destroy(CGObj);
				}
				CGObj = Instantiate(Resources.Load(step.content.cgName)) as GameObject;
				CGObj.transform.localPosition = new Vector3(0f, 0f, -950f);
				SoundManager.Instance().TurnOffMusic();
				break;
			}
			
			case HelpContentType.Content_IntroduceOnly:
			{
				// Introduce-only steps are the only ones that dim the screen, and their bubble
				// shows the small arrow. In the data from Start, every such step finishes and
				// advances on Cond_TouchScreen from screenBtn.
				ShowGrayBG();
				ShowIntro(step.content.showPos, step.content.introduceStrId, step.content.animName, true);
				break;
			}
			
			case HelpContentType.Content_Button:
			{
				
				SpriteLink myLink;
				// Finds the SpriteLink that holds the button named btnName. The city, main-UI and
				// module-dialog sources assume their object exists. The move-panel, sub-transform
				// and quest-animation sources check their container, and the scroll-list and
				// forging sources check the list row (forging also checks its panel). An unlisted
				// source leaves nowBtn as it was, and the null check below decides.
				switch (step.content.btnFrom)
				{
				case ButtonFrom.ButtonFrom_City:
					myLink = (SceneLoader.Instance().NowSceneShowObj.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_MainUI:
					myLink = (Hero.Instance().MainMenuObj.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_MovePanel:
					if (MoveManager.Instance().NowPanel == null)
					{
						Debug.LogError("Move panel is null!");
						return false;
					}
					myLink = (MoveManager.Instance().NowPanel.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_MovePanelSubTransform:
					if (MoveManager.Instance().NowPanel == null)
					{
						Debug.LogError("Move panel is null!");
						return false;
					}
					
					myLink = (MoveManager.Instance().NowPanel.GetComponent<SpriteLink>() as SpriteLink);
					// Two lookups: first the named child transform of the open move panel, then
					// that child's own SpriteLink, where btnName is searched.
					myLink = ((Transform)myLink.GetTransform(step.content.subTransformName)).GetComponent<SpriteLink>() as SpriteLink;

					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_ModuleDialog:
					myLink = (ModuleDialogManager.Instance().NowDialog.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_QuestAnim:
					if (QuestTask.NowAnim == null)
					{
						Debug.LogError("Quest task anim is null!");
						return false;
					}
					myLink = (QuestTask.NowAnim.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				
				case ButtonFrom.ButtonFrom_ScrollList:
				{
					myLink = (MoveManager.Instance().NowPanel.GetComponent<SpriteLink>() as SpriteLink);
					
					UIScrollList scrollList = myLink.GetScroll(step.content.scrollListName);
					IUIListObject listItem;
					
					// The cast tests true only when the list is a UIScrollList2D, and then that
					// type's own GetItem is used; any other list uses UIScrollList.GetItem. A
					// scrollListIndex of 0 means the first row.
					if (scrollList as UIScrollList2D)
					{
						UIScrollList2D scrollList2D = scrollList as UIScrollList2D;
						listItem = scrollList2D.GetItem(step.content.scrollListIndex);
					}
					else
					{
						listItem = scrollList.GetItem(step.content.scrollListIndex);
					}
					
					// A null row fails the step, and the caller then ends the module. The log
					// names the list, button, module and step so the failing data can be traced.
					if (listItem == null)
					{
						Debug.LogError("ScrollList item not got. From: " + step.content.scrollListName +
							". Button name: " + step.content.btnName + ". Module: " + nowModule + ". Step: " + nowStep);
						return false;
					}
					
					myLink = (listItem.gameObject.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				}
				
				case ButtonFrom.ButtonFrom_ForgingSelect:
				{
					if (Forging.SelectEquipPanel == null)
					{
						Debug.LogError("No forgint! " + step.content.scrollListName +
							". Button name: " + step.content.btnName + ". Module: " + nowModule + ". Step: " + nowStep);
						return false;
					}
					
					myLink = (Forging.SelectEquipPanel.GetComponent<SpriteLink>() as SpriteLink);
					UIScrollList scrollList = myLink.GetScroll(step.content.scrollListName);
					IUIListObject listItem;
					
					if (scrollList as UIScrollList2D)
					{
						UIScrollList2D scrollList2D = scrollList as UIScrollList2D;
						listItem = scrollList2D.GetItem(step.content.scrollListIndex);
					}
					else
					{
						listItem = scrollList.GetItem(step.content.scrollListIndex);
					}
					
					if (listItem == null)
					{
						Debug.LogError("ScrollList item not got. From: " + step.content.scrollListName +
							". Button name: " + step.content.btnName + ". Module: " + nowModule + ". Step: " + nowStep);
						return false;
					}
					
					myLink = (listItem.gameObject.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetButton(step.content.btnName);
					break;
				}
				
				default:
					break;
				}
				
				// The bubble is shown without the small arrow before the button check. If the
				// button is not found, the bubble stays until FinishHelpModule, called by the
				// caller after the false result, destroys it. With no introduceStrId, ShowIntro
				// only removes any old bubble.
				ShowIntro(step.content.showPos, step.content.introduceStrId, step.content.animName, false);
				
				if (nowBtn == null)
				{
					Debug.LogError("Button not got. From: " + step.content.btnFrom + ". Button name: " + step.content.btnName);
					return false;
				}
				
				// The button is lifted and the click hook is registered through SetKomHelpDelegate
				// only after it is known to exist, so clicks reach OnButtonClick.
				SetBtnPosition();
				
				EZValueChangedDelegate onClick = OnButtonClick;
				nowBtn.SetKomHelpDelegate(onClick);
				
				break;
			}
			
			case HelpContentType.Content_RadioButton:
			{
				switch (step.content.btnFrom)
				{
				case ButtonFrom.ButtonFrom_MovePanel:
				{
					if (MoveManager.Instance().NowPanel == null)
					{
						Debug.LogError("Move panel is null!");
						return false;
					}
					SpriteLink myLink = (MoveManager.Instance().NowPanel.GetComponent<SpriteLink>() as SpriteLink);
					nowBtn = myLink.GetRadioBtn(step.content.btnName);
					break;
				}
				
				// Radio buttons are only looked up in the move panel, so any other source fails
				// the step.
				default: 
				{
					Debug.LogError("Radio button only comes from move panel, but now it is from: " + step.content.btnFrom);
					return false;
				}
				}
				
				ShowIntro(step.content.showPos, step.content.introduceStrId, step.content.animName, false);
				
				if (nowBtn == null)
				{
					Debug.LogError("Button not got. From: " + step.content.btnFrom + ". Button name: " + step.content.btnName);
					return false;
				}
				
				SetBtnPosition();
				
				if (nowBtn != null)
				{
					EZValueChangedDelegate onClick = OnButtonClick;
					nowBtn.SetKomHelpDelegate(onClick);
				}
				else
				{
					Debug.LogError("button is null! module: " + nowModule + ". Step: " + nowStep);
					return false;
				}
						
				break;
			}
			
			case HelpContentType.Content_ShowNewHotKey:
			{
				MoveManager.Instance().CloseAll();
				ModuleDialogManager.Instance().CloseDialog();
				
				SpriteLink myLink = (Hero.Instance().MainMenuObj.GetComponent<SpriteLink>() as SpriteLink);
				nowBtn = myLink.GetButton(step.content.btnName);
				
				if (nowBtn == null)
				{
					Debug.LogError("Main menu button not found: " + step.content.btnName);
					return false;
				}
				
				// An inactive button is switched on recursively and its scale is set to one, so
				// the new-button effect has a visible target.
				if (!((AutoSpriteControlBase)nowBtn).gameObject.active)
				{
					((AutoSpriteControlBase)nowBtn).gameObject.SetActiveRecursively(true);
				}
				
				nowBtn.transform.localScale = Vector3.one;
				
				// The new-button effect prefab is attached to the button, and its iTween event
				// named animEnd gets an oncomplete callback. iTween calls OnShowNewBtnComplete by
				// name on this GameObject, so that method name must not change. The step then
				// waits for Cond_ShowNewBtnEnd.
				GameObject anim = AnimAttacher.Instance().AttachAnim(((AutoSpriteControlBase)nowBtn).gameObject, Consts.EffectPrefabPath + Consts.Effect_06ShowNewBtn);
				iTweenEvent animEnd = iTweenEvent.GetEvent(anim, "animEnd");
				animEnd.Values.Add("oncomplete", "OnShowNewBtnComplete");
				animEnd.Values.Add("oncompletetarget", gameObject);
				animEnd.Play();
				
				ShowIntro(step.content.showPos, step.content.introduceStrId, step.content.animName, false);
				break;
			}
			
			case HelpContentType.Content_ShowNewBuilding:
			{
				// Works like the hotkey case, except that the button comes from the current city
				// scene's SpriteLink instead of the main menu.
				SpriteLink myLink = (SceneLoader.Instance().NowSceneShowObj.GetComponent<SpriteLink>() as SpriteLink);
				nowBtn = myLink.GetButton(step.content.btnName);
				
				MoveManager.Instance().CloseAll();
				ModuleDialogManager.Instance().CloseDialog();
				
				nowBtn = myLink.GetButton(step.content.btnName);
				if (nowBtn == null)
				{
					Debug.LogError("City button not found: " + step.content.btnName);
					return false;
				}
				
				if (!((AutoSpriteControlBase)nowBtn).gameObject.active)
				{
					((AutoSpriteControlBase)nowBtn).gameObject.SetActiveRecursively(true);
				}
				
				nowBtn.transform.localScale = Vector3.one;
				
				GameObject anim = AnimAttacher.Instance().AttachAnim(((AutoSpriteControlBase)nowBtn).gameObject, Consts.EffectPrefabPath + Consts.Effect_06ShowNewBtn);
				iTweenEvent animEnd = iTweenEvent.GetEvent(anim, "animEnd");
				animEnd.Values.Add("oncomplete", "OnShowNewBtnComplete");
				animEnd.Values.Add("oncompletetarget", gameObject);
				animEnd.Play();
				
				ShowIntro(step.content.showPos, step.content.introduceStrId, step.content.animName, false);
				break;
			}
			
			default:
				break;
			}
		}
		catch (Exception e)
		{
			// Any exception while building a step, such as a null SpriteLink or scene object, is
			// logged and ends the module here. Execution then falls through to return true, so the
			// caller does not end it again.
			Debug.LogError("Exception in help manager: " + e.ToString());
			FinishHelpModule();
		}
		return true;
	}
	
	/// <summary>
	/// Help delegate for the current button step. Clicks from any other object are ignored. A
	/// matching click unhooks the delegate so repeated clicks cannot advance twice, then reports
	/// Cond_ButtonClick to the finish and next handlers in that order. When the next condition is
	/// also a click, as with closeBtn in module 10, the same click both clears the step and
	/// advances.
	/// </summary>
	private void OnButtonClick(IUIObject sender)
	{
		if (sender == nowBtn)
		{
			HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
			cond.condType = HelpStepTriggerConditionType.Cond_ButtonClick;
			
			nowBtn.SetKomHelpDelegate(null);
			
			OnFinishStepTrigger(cond);
			OnStepTrigger(cond);
		}
	}
	
	/// <summary>
	/// iTween completion callback for new-button steps. It removes the effect from the button,
	/// clears nowBtn so FinishNowStep has nothing to restore, and reports Cond_ShowNewBtnEnd to
	/// both handlers. A call made while nowBtn is already null is logged and ignored.
	/// </summary>
	private void OnShowNewBtnComplete()
	{
		if (nowBtn == null)
		{
			Debug.LogError("No button set???");
			return;
		}
		
		AnimAttacher.Instance().DetachAnim(((AutoSpriteControlBase)nowBtn).gameObject);
		
		HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
		cond.condType = HelpStepTriggerConditionType.Cond_ShowNewBtnEnd;
		
		nowBtn = null;
		
		OnFinishStepTrigger(cond);
		OnStepTrigger(cond);
	}
	
	/// <summary>
	/// Lifts nowBtn for a button step. Its world position is stored, its z becomes one less than
	/// the manager's world z while x and y stay, and the help-arrow effect is added as a child 30
	/// units lower on local z. For example, with the manager at world z -900, a button at (40,
	/// -120, -10) moves to (40, -120, -901).
	/// </summary>
	private void SetBtnPosition()
	{
		if (nowBtn == null)
		{
			Debug.LogError("now Btn is null!");
			return;
		}
		
		Vector3 orgPos = new Vector3(nowBtn.transform.position.x, nowBtn.transform.position.y, nowBtn.transform.position.z);
		// Hashtable.Add throws if this button already has a stored position, for example if it was
		// lifted and never reset. ProcessStep's catch would then end the module.
		originalPositionsOfBtn.Add(nowBtn, orgPos);
		
		Vector3 newPos = new Vector3(nowBtn.transform.position.x, nowBtn.transform.position.y, this.transform.position.z - 1f);
		
		nowBtn.transform.position = newPos;
		
		GameObject textObj = AnimAttacher.Instance().AddChildGO(nowBtn.gameObject, Consts.EffectPrefabPath + Consts.Effect_09HelpArrow, new Vector3(0f, 0f, -30f), new Quaternion(0f, 0f, 0f, 0f));
		textObj.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Undoes SetBtnPosition for nowBtn: it removes the arrow child, restores the saved world
	/// position and drops the entry. A null nowBtn, or one that was never lifted such as a
	/// new-button target, is left alone.
	/// </summary>
	private void ResetBtnPosition()
	{
		if (nowBtn == null)
			return;
		
		if (originalPositionsOfBtn.Contains(nowBtn))
		{
			AnimAttacher.Instance().RemoveChildGO(nowBtn.gameObject);
			nowBtn.transform.position = (Vector3)originalPositionsOfBtn[nowBtn];
			originalPositionsOfBtn.Remove(nowBtn);
		}
	}
	
	/// <summary>
	/// Clears the current step's visuals without moving to another step. Button and radio-button
	/// steps get their button restored, the bubble is destroyed, nowBtn is dropped and the gray
	/// layer is hidden.
	/// </summary>
	private void FinishNowStep()
	{
		HelpModule module = modules[nowModule] as HelpModule;
		HelpStep step = module.steps[nowStep] as HelpStep;
		
		if (step.content.contentType == HelpContentType.Content_Button ||
			step.content.contentType == HelpContentType.Content_RadioButton)
		{
			ResetBtnPosition();
		}
		
		if (introShowObj)
			Destroy(introShowObj);
		
		// nowBtn is cleared only after the reset above, which needs it as the Hashtable key.
		nowBtn = null;
		
		HideGrayBG();
	}
	
	private void ShowGrayBG()
	{
		grayBG.gameObject.SetActiveRecursively(true);
	}
	
	private void HideGrayBG()
	{
		grayBG.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Replaces the speech bubble. The old bubble is always destroyed, and a null or empty stringId
	/// stops there, so steps without text show nothing. Otherwise the help-intro prefab is created
	/// under this manager, its small arrow is hidden unless requested, the text is filled from the
	/// language manager by string id, the named character transform is rescaled, and the bubble is
	/// moved to showPos.
	/// </summary>
	private void ShowIntro(Vector3 showPos, string stringId, string animName, bool showSmallArrow)
	{
		if (introShowObj != null)
		{
			Destroy(introShowObj);
		}
		
		if (stringId == null || stringId == String.Empty)
		{
			return;
		}
		
		introShowObj = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_31HelpIntro)) as GameObject;
		introShowObj.transform.parent = transform;
		
		SpriteLink link = introShowObj.GetComponent<SpriteLink>() as SpriteLink;
		PackedSprite smallArrow = link.GetPackedSprite("smallArrow");
		
		if (!showSmallArrow)
		{
			smallArrow.gameObject.SetActiveRecursively(false);
		}
		
		// animName selects a transform inside the prefab, and a name not found there is logged.
		Transform anim = link.GetTransform(animName);
		if (anim == null)
		{
			Debug.LogError("Anim not found: " + animName);
		}
		
		SpriteText text = (SpriteText)link.GetSpriteText("intro");
		
		LanguageManager.Instance().SetSpriteTextWithStringId(text, stringId, null);
		
		anim.localScale = Vector3.one;
		
		// Player portrait case: the avatar frame is chosen from the hero's gender and race. The
		// transform is switched on just long enough to play, pause and set the frame, then
		// returned to its previous active state.
		if (animName == PlayerAnimName)
		{
			PackedSprite player = (PackedSprite)link.GetPackedSprite("player");
			bool active = anim.gameObject.active;
			if (!active)
			{
				anim.gameObject.SetActiveRecursively(true);
			}
			
			player.PlayAnim(0);
			player.PauseAnim();
			player.SetCurFrame(Consts.GetRoleAvatar(Hero.Instance().m_Info.byGender, Hero.Instance().m_Info.byRace));
			if (!active)
			{
				anim.gameObject.SetActiveRecursively(false);
			}
			
			// For the player portrait, the text moves 155 units right of the prefab's own
			// position. Because the bubble is created fresh on each call, the shift never
			// accumulates; for example, a prefab text x of -50 becomes 105 every time.
			text.transform.localPosition = new Vector3(text.transform.localPosition.x + 155f, text.transform.localPosition.y, text.transform.localPosition.z);
		}
		
		// showPos is local to the manager, so (0, 100, 0) places the bubble 100 units above the
		// manager's origin.
		introShowObj.transform.localPosition = showPos;
	}
	
	/// <summary>
	/// Target of screenBtn's methodToInvoke, set in Start. It reports Cond_TouchScreen to the
	/// finish handler first and then to the next handler. Steps waiting on a click, a panel or an
	/// animation ignore it because their condTypes differ.
	/// </summary>
	private void OnClickScreenBtn()
	{
		HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
		cond.condType = HelpStepTriggerConditionType.Cond_TouchScreen;
		
		OnFinishStepTrigger(cond);
		OnStepTrigger(cond);
	}
}
