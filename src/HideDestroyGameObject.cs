/*
 * Destroys its own game object once a named iTween animation on another object finishes. Start
 * registers OnHideCompleteAction as that animation's completion callback, which runs an optional
 * caller-supplied delegate, destroys the object and reports an animation-end condition to the
 * HelpManager.
 */
using UnityEngine;

public class HideDestroyGameObject : MonoBehaviour {
    public GameObject actionGO;
    public string actionName;
    private OnGODestroyedDelegate del;
    public delegate void OnGODestroyedDelegate();
	void Start () {
        // If actionGO has no event with this name, only an error is logged, and this script then
        // never destroys the object.
        iTweenEvent event1=iTweenEvent.GetEvent(actionGO, actionName);
        if (event1 == null)
        {
            Debug.LogError("No iTweenEvent set to this gameobject: " + actionGO);
        }
        else
        {
            event1.Values.Add("oncomplete", "OnHideCompleteAction");
            //the gameObject is attached to this script not the actionGO
            event1.Values.Add("oncompletetarget", this.gameObject);
        }
	}

    public void SetGODestroyedDelegate(OnGODestroyedDelegate inputDel)
    {
        del = inputDel;
    }

    public void  OnHideCompleteAction()
    {
        if (del != null)
        {
            del();
        }
        Destroy(this.gameObject);

        //动画结束
        HelpStepTriggerCondition cond = new HelpStepTriggerCondition();
        cond.condType = HelpStepTriggerConditionType.Cond_AnimationEnd;
        
        if (HelpManager.Instance())
        {
            HelpManager.Instance().OnFinishStepTrigger(cond);
            HelpManager.Instance().OnStepTrigger(cond);
        }
    }
}
