/*
 * Builds a panel that lists the hero's combinable equipment. Start keeps each hero equip whose
 * template has a combine id and of which the hero holds at least five copies. It wraps each one in
 * a SelectEquipOrCombinGem and sorts them from highest AP plus DP. It then adds their display
 * objects to the scroll list. Awake publishes the single instance through the static Instance
 * accessor.
 */
using UnityEngine;
using System.Collections;
using QuadeNo;

public class SelectEquipOrCombinPanel : MonoBehaviour
{
    private static SelectEquipOrCombinPanel instance = null;
    private UIScrollList2D scrollList = null;
    Hashtable equips = new Hashtable();
    ArrayList sortedEquips = new ArrayList();
    Hashtable items = new Hashtable();
    SpriteLink spriteLink;
    
    public SelectEquipOrCombinPanel()
    {
        
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static SelectEquipOrCombinPanel Instance()
    {
        return instance;
    }

    void Start()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();
        UIButton btnClose = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(btnClose);
        scrollList = spriteLink.GetScroll("scrollList") as UIScrollList2D;

        //获取并显示强化材料
        foreach (EquipInfo e in Hero.Instance().Equips.Values)
        {
            SEquipTemplate eModel = ConfigInstance.Instance().GetEquipTemplate(e.dwTemplateId);
            uint intIsBinded = Hero.Instance().GetItemOrEquipBindedCountById(e.dwTemplateId);
            uint intNotBinded = Hero.Instance().GetItemOrEquipUnbindedCountById(e.dwTemplateId);

            // Bound and unbound copies count together, so 3 bound plus 2 unbound gives 5 and
            // qualifies, while a total of 4 is skipped. A zero combine id means the template
            // cannot be combined.
            if (eModel.dwCombinId != 0 && intIsBinded + intNotBinded >= 5)//可合成并且数量至少为5个
            {
                SelectEquipOrCombinGem equip = SelectEquipOrCombinGem.CreateNewEquip();
                equip.transform.parent = this.transform;
                equip.SetEquipInfo(e);
                equips[e.dwTemplateId] = equip;
                sortedEquips.Add(equip);
            }
        }

        EquipAPAndDPComparer myEquipAPAndDPComparer = new EquipAPAndDPComparer();
        sortedEquips.Sort(myEquipAPAndDPComparer);
        for (int i = 0; i < sortedEquips.Count; i++)
        {
            SelectEquipOrCombinGem equip = sortedEquips[i] as SelectEquipOrCombinGem;

            if (scrollList == null)
                return;
            scrollList.AddItem(equip.CreateSelectEquipObj());
            
        }

        scrollList.ScrollToItem(0, 0.5f);
    }
}

public class EquipAPAndDPComparer : IComparer
{
    public EquipAPAndDPComparer()
    {
    }
    #region IComparer Members

    /// <summary>
    /// Returns the second item's AP+DP minus the first's, so larger totals sort first. For x with
    /// 30+10=40 and y with 50+20=70 the result is 30, which places y before x.
    /// </summary>
    int IComparer.Compare(object x, object y)
    {
        return (int)(((y as SelectEquipOrCombinGem).AP + (y as SelectEquipOrCombinGem).DP)
            - ((x as SelectEquipOrCombinGem).AP + (x as SelectEquipOrCombinGem).DP));
    }
    #endregion
}
