/*
 * Registers the panel as a static singleton in Awake and, in Start, hands its close button to
 * MoveManager.
 */
using UnityEngine;

public class RankPanel : MonoBehaviour
{
	private static RankPanel	instance						=	null;
		
	void Awake()
	{
		instance	=	this;
	}

	public static RankPanel Instance()
	{
		return instance;
	}

	void Start () 
	{
        SpriteLink spriteLink	=	gameObject.GetComponent<SpriteLink>();

		UIButton	closeBtn	=	spriteLink.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);
	}
}
