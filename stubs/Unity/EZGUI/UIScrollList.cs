// Stand-in for the EZ GUI scroll lists (UIScrollList and the project's grid variant UIScrollList2D)
// and list rows (ComponentContainer, UIListItemContainer). Items are real: they are parented under the
// list and kept in order; nothing is laid out or clipped. Console verb: scroll (sets the position and
// runs the scroll-position delegate). Written from the callers, not from the library.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIScrollList : MonoBehaviour, IUIObject, IConsoleControl
{
    public Vector2 viewableArea;
    readonly List<IUIListObject> items = new List<IUIListObject>();
    EZValueChangedDelegate scrollDelegate;

    public object Data { get; set; }
    public int Count { get { return items.Count; } }
    /// <summary>0 = top, 1 = bottom; a user's drag may take it past either end.</summary>
    public float ScrollPosition { get; set; }

    /// <summary>Adds the row held by the object (a bare object gets a UIListItemContainer) at the end.</summary>
    public IUIListObject AddItem(GameObject itemGO)
    {
        IUIListObject item = itemGO.GetComponent<IUIListObject>();
        if (item == null) item = itemGO.AddComponent<UIListItemContainer>();
        return InsertItem(item, items.Count);
    }

    public void AddItem(IUIListObject item) { InsertItem(item, items.Count); }

    public IUIListObject InsertItem(IUIListObject item, int position)
    {
        if (position < 0 || position > items.Count) position = items.Count;
        items.Remove(item);
        items.Insert(position, item);
        item.gameObject.transform.parent = transform;
        Renumber();
        return item;
    }

    /// <summary>The item at index, null when out of range.</summary>
    public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

    public void RemoveItem(int index, bool destroy) { RemoveItem(GetItem(index), destroy); }

    public void RemoveItem(IUIListObject item, bool destroy)
    {
        if (item == null || !items.Remove(item)) return;
        if (destroy && item.gameObject != null) Destroy(item.gameObject);
        Renumber();
    }

    /// <summary>Empties the list; true destroys the rows, false leaves them to the caller.</summary>
    public void ClearList(bool destroy)
    {
        foreach (IUIListObject item in items)
        {
            if (destroy && item.gameObject != null) Destroy(item.gameObject);
        }
        items.Clear();
        ScrollPosition = 0f;
    }

    void Renumber()
    {
        for (int i = 0; i < items.Count; i++) items[i].Index = i;
    }

    public void ScrollToItem(int index, float scrollTime) { ScrollListTo(items.Count > 1 ? Mathf.Clamp01(index / (float)(items.Count - 1)) : 0f); }
    public void ScrollListTo(float pos) { ScrollPosition = pos; }
    public void ScrollListTo(float pos, float scrollTime) { ScrollPosition = pos; }
    /// <summary>Called when the user scrolls the list (the project's paging hook).</summary>
    public void SetScrollPositionDelegate(EZValueChangedDelegate del) { scrollDelegate = del; }
    public void UpdateCamera() { }

    public string Describe() { return GetType().Name + " " + items.Count + " items at " + ScrollPosition.ToString("0.##", CultureInfo.InvariantCulture); }

    public bool Command(string verb, string arg)
    {
        float v;
        if (verb != "scroll" || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return false;
        ScrollPosition = v;
        if (scrollDelegate != null) scrollDelegate(this);
        return true;
    }
}

/// <summary>The project's grid list; it behaves as a UIScrollList here.</summary>
public class UIScrollList2D : UIScrollList
{
}

/// <summary>A group of controls that acts as one control.</summary>
public class ComponentContainer : MonoBehaviour, IUIObject
{
    public object Data { get; set; }
    /// <summary>Re-collects child controls after the row was filled at run time; nothing to collect here.</summary>
    public void ScanChildren() { }
}

/// <summary>A list row made of several controls.</summary>
public class UIListItemContainer : ComponentContainer, IUIListObject
{
    Vector2 topLeft, bottomRight;

    public int Index { get; set; }
    public Vector2 TopLeftEdge { get { return topLeft; } }
    public Vector2 BottomRightEdge { get { return bottomRight; } }

    /// <summary>Bounds of the row's children positions (no sizes are known here).</summary>
    public void FindOuterEdges()
    {
        topLeft = bottomRight = Vector2.zero;
        foreach (Transform t in transform)
        {
            Vector3 p = t.localPosition;
            topLeft = new Vector2(Mathf.Min(topLeft.x, p.x), Mathf.Max(topLeft.y, p.y));
            bottomRight = new Vector2(Mathf.Max(bottomRight.x, p.x), Mathf.Min(bottomRight.y, p.y));
        }
    }
}
