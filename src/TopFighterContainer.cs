/*
 * A container whose Start only looks up its topFighterList scroll list and stores it.
 */
using UnityEngine;

public class TopFighterContainer : IContainer
{
	UIScrollList scrollList = null;
    // Use this for initialization
    void Start()
    {
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
        scrollList = spriteLink.GetScroll("topFighterList");
    }
}
