/*
 * Keeps an object on screen until its iTween animation has finished and the player then taps a
 * full-screen button; only then is it destroyed. On destruction it reports an animation-end step
 * to the HelpManager, may release queued help module triggers, and finally calls the optional hit
 * delegate. The static queue and counter are shared by all instances: each push raises the count,
 * each destruction lowers it, and the queued triggers fire once it reaches zero.
 */
using System.Collections;
using UnityEngine;
public class HitDestroyWhenAnimEnd : MonoBehaviour
{
    public delegate void AnimEndHitDelegate();
    public GameObject actionGO;
    public string actionName;
    private AnimEndHitDelegate hitDel;
	private bool isEnd = false;
    private GameObject fullScreenBtn;
    
	public void SetAnimEndHitDelegate(AnimEndHitDelegate del)
	{
		hitDel = del;
	}
    private static ArrayList levelAndTaskHelpModuleTriggers = new ArrayList();
    private static int levelAndTaskCount = 0;
	void Start () 
	{
        fullScreenBtn = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_47FullScreenBtn)) as GameObject;
        fullScreenBtn.transform.parent = this.transform;
        fullScreenBtn.transform.localPosition = new Vector3(0, 0, 10);
        fullScreenBtn.transform.localScale = Vector3.one;
        UIButton btn = fullScreenBtn.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnAnimButtonClicked";
        btn.SetSelsarenAudioDelegate(null);
        isEnd = false;
		
		iTweenEvent event1=iTweenEvent.GetEvent(actionGO,actionName);
		if (event1 == null)
		{
			Debug.LogError("No iTweenEvent set to this gameobject: "+actionGO);
		}
		else
		{
            event1.Values.Add("oncomplete", "OnCompleteAction");
			//the gameObject is attached to this script not the actionGO
			event1.Values.Add("oncompletetarget", this.gameObject);
		}
	}
 
	/// <summary>
	/// Called by iTween when the animation completes; until then taps on the full-screen button are
	/// ignored.
	/// </summary>
	void OnCompleteAction()
	{
		isEnd = true;
	}

    void OnAnimButtonClicked()
    {
        if (isEnd)
        {
            Destroy(this.gameObject);  
        }    
    }
 
	void OnDestroy()
	{
        //动画结束
        HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
        cond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
        HelpManager.Instance().OnFinishStepTrigger(cond);
        HelpManager.Instance().OnStepTrigger(cond);

        if (levelAndTaskHelpModuleTriggers.Count != 0)
        {
            levelAndTaskCount--;
            // Clamped at zero so extra destructions never leave the count negative; for example,
            // two pushes then three destructions release the triggers at the second, and the third
            // finds the list empty.
            levelAndTaskCount = levelAndTaskCount < 0 ? 0 : levelAndTaskCount;
            if (levelAndTaskCount == 0)
            {
                for (int i = 0; i < levelAndTaskHelpModuleTriggers.Count; i++)
                {
                    HelpManager.Instance().OnModuleTrigger(levelAndTaskHelpModuleTriggers[i] as HelpModuleTriggerCondition);
                }
                levelAndTaskHelpModuleTriggers.Clear();
            }
        }
		if (hitDel != null)
		{
			hitDel();
		}
	}

    public static void PushLevelAndTaskHelpModuleTrigger(HelpModuleTriggerCondition helpModuleTrigger)
    {
        levelAndTaskHelpModuleTriggers.Add(helpModuleTrigger);
        levelAndTaskCount++;
    }
}
