/*
 * Holds a panel whose Start registers its close button with MoveManager. Awake stores the last
 * created instance in a static field that Instance returns.
 */
using UnityEngine;

public class SlotPanel : MonoBehaviour 
{
    private static SlotPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static SlotPanel Instance()
    {
        return instance;
    }

    // Use this for initialization
    void Start () 
    {
         SpriteLink spriteLink = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;
 
         UIButton closeBtn = spriteLink.GetButton("closeBtn");
         MoveManager.Instance().AddCloseBtn(closeBtn);   
    }
}
