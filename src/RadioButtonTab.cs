using UnityEngine;

/// <summary>
/// Tab bar of a panel: radio button i shows container i and hides the others. The view lists them
/// in the same order, with contents[i] the object container i shows and hides (its ContainerObj).
/// defaultSelect is the tab opened first; callers set it right after pushing the panel, before
/// Start runs.
/// </summary>
public class RadioButtonTab : MonoBehaviour
{
    public UIRadioBtn[] radioBtns;
    public IContainer[] containers;
    public GameObject[] contents = new GameObject[0];
    public int defaultSelect = 0;

    private int nowSelect = -1;

    void Start()
    {
        for (int i = 0; i < radioBtns.Length; ++i)
        {
            radioBtns[i].Data = i;
            radioBtns[i].SetValueChangedDelegate(new EZValueChangedDelegate(OnClickTab));
        }
        // The other tabs start hidden without HideContent, which may need the container's Start.
        for (int i = 0; i < contents.Length; ++i)
        {
            containers[i].ContainerObj = contents[i];
            if (i != defaultSelect)
            {
                contents[i].SetActiveRecursively(false);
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
            containers[hideIndex].HideContent();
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
            containers[nowSelect].HideContent();
        }
        nowSelect = index;
        radioBtns[index].Value = true;
        containers[index].ShowContent();
    }
}
