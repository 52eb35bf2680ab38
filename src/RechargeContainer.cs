/*
 * Fills the scroll list named "recharge" with one Gem object for each entry in the configuration's
 * AllGems table every time the container is shown. The list is cleared before each refill and
 * again when the object is destroyed. The static instance returned by Instance() is whichever
 * object's Awake ran last.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 充值容器
/// </summary>
public class RechargeContainer : IContainer
{
    private SpriteLink spriteLink;

    /// <summary>
    /// Maps each gem id to the Gem created for it. A repeated id replaces the earlier entry, but
    /// the earlier list item stays.
    /// </summary>
    private Hashtable gems = new Hashtable();
    private UIScrollList2D scrollList;

    private static IContainer instance;

    private void Awake()
    {
        instance = this;
    }

    public static IContainer Instance()
    {
        return instance;
    }

    private void Start()
    {
        spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
        scrollList = spriteLink.GetScroll("recharge") as UIScrollList2D;
    }

    private void OnDestroy()
    {
        ReleaseObjs();
    }

    private void ReleaseObjs()
    {
        if (scrollList == null)
        {
            return;
        }
        scrollList.ClearList(true);
    }

    public override void ShowContent()
    {
        base.ShowContent();

        FillScrollList();
    }

    private void FillScrollList()
    {
        // Looks the links up here when Start has not set them yet, for example when ShowContent
        // runs before Start.
        if (spriteLink == null || scrollList == null)
        {
            spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
            scrollList = spriteLink.GetScroll("recharge") as UIScrollList2D;
        }
        gems.Clear();
        // Clearing first stops each show from appending a second copy of every item.
        ReleaseObjs();
        Hashtable abilities = ConfigInstance.Instance().AllGems;
        QuadeNo.SGemInfo gemInfo;
        Gem gem;
        foreach (DictionaryEntry item in abilities)
        {
            // Keys of AllGems must be boxed uint values, or this unboxing cast throws
            // InvalidCastException.
            gemInfo = ConfigInstance.Instance().GetGemTemplate((uint)item.Key);
            gem = Gem.CreateNewGem();
            gem.transform.parent = gameObject.transform;
            gem.GemId = gemInfo.dwGemId;
            gems[gem.GemId] = gem;
            scrollList.AddItem(gem.CreateGemObj());
        }

        // Returns the view to the first item after the refill.
        scrollList.ScrollToItem(0, 0.5f);
    }

    public override void HideContent()
    {
        base.HideContent();
    }
}
