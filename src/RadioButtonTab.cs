using System;
using UnityEngine;

[Serializable]
public struct NameToContainer
{
    public IContainer container;
    public string name;
}

/// <summary>
/// Tab bar of a panel: radio button i shows container i and hides the others. The view lists both
/// in the same order; a container's ContainerObj (what it shows and hides) is the child of this
/// object named in its entry, else the container's own object. defaultSelect is the tab opened
/// first; callers set it right after pushing the panel, before Start runs.
/// </summary>
public class RadioButtonTab : MonoBehaviour
{
    public NameToRadioButton[] radioBtns = new NameToRadioButton[0];
    public NameToContainer[] containers = new NameToContainer[0];
    public int defaultSelect = 0;

    private int nowSelect = -1;

    void Start()
    {
        for (int i = 0; i < radioBtns.Length; ++i)
        {
            radioBtns[i].radioBtn.Data = i;
            radioBtns[i].radioBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickTab));
        }
        // The other tabs start hidden without HideContent, which may need the container's Start.
        for (int i = 0; i < containers.Length; ++i)
        {
            Transform content = transform.Find(containers[i].name);
            IContainer container = containers[i].container;
            container.ContainerObj = content != null ? content.gameObject : container.gameObject;
            if (i != defaultSelect)
            {
                container.ContainerObj.SetActiveRecursively(false);
            }
        }
        Select(defaultSelect);
    }

    private void OnClickTab(IUIObject sender)
    {
        UIRadioBtn btn = sender as UIRadioBtn;
        if (btn.Value)
        {
            Select((int)btn.Data);
        }
    }

    /// <summary>
    /// Leaves tab hideIndex for tab showIndex, as after a sent report (FeedBackContainer).
    /// </summary>
    public void ShowWhichContainer(int hideIndex, int showIndex)
    {
        if (nowSelect != hideIndex)
        {
            containers[hideIndex].container.HideContent();
        }
        Select(showIndex);
    }

    private void Select(int index)
    {
        if (index == nowSelect)
        {
            return;
        }
        if (nowSelect >= 0)
        {
            containers[nowSelect].container.HideContent();
        }
        nowSelect = index;
        radioBtns[index].radioBtn.Value = true;
        containers[index].container.ShowContent();
    }
}
