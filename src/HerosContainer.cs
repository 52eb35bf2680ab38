/*
 * Looks up the heroesList scroll list on start and logs an error if it is missing.
 */
using UnityEngine;
using System;

public class HerosContainer : IContainer
{
    private UIScrollList scrollList;

    void Start()
    {
        SpriteLink spriteLink = this.gameObject.GetComponent<SpriteLink>();

        scrollList = spriteLink.GetScroll("heroesList");

        if (null == (UnityEngine.Object)scrollList)
        {
           Utility.ErrorStr("Scroll list not found!");
        }
    }
}
