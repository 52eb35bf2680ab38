/*
 * Looks up the "topWantedList" scroll list on start and logs an error if it is missing.
 */
using UnityEngine;

public class TopWantedContainer : IContainer
{
	private UIScrollList scrollList;
	void Start ()
	{
        SpriteLink spriteLink = gameObject.GetComponent<SpriteLink>();
		scrollList = spriteLink.GetScroll("topWantedList");
		if (scrollList == null)
		{
            Utility.ErrorStr("Scroll list not found on this game object!");
		}
	}
}
