using UnityEngine;

/// <summary>
/// What a tutorial step shows: an introduction text and figure, the button to press and where it
/// is found, or a cutscene.
/// </summary>
public class HelpContent
{
	public HelpContentType contentType;
	public string introduceStrId;
	public Vector3 showPos;
	public string animName;
	public ButtonFrom btnFrom;
	public string btnName;
	public string subTransformName;
	public string scrollListName;
	public int scrollListIndex;
	public string cgName;
}
