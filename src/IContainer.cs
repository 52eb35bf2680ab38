/*
 * Abstract base for components that show or hide an assigned container object with all its
 * children, recording the current visibility in IsOn; with no container set, only IsOn changes.
 */
using UnityEngine;
public abstract class IContainer : MonoBehaviour {
    private GameObject containerObj;
	protected bool IsOn
	{
		set;
		get;
	}
	public GameObject ContainerObj
	{
		get
		{
			return containerObj;
		}
		
		set
		{
			containerObj = value;
		}
	}

	public virtual void ShowContent()
    {
		if (containerObj != null)
        {
			ContainerObj.SetActiveRecursively(true);
		}
		IsOn = true;
	}
	
	public virtual void HideContent()
    {
        if (containerObj != null)
        {
            ContainerObj.SetActiveRecursively(false);
        }
        IsOn = false;
    }
}
