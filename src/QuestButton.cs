using UnityEngine;

/// 不需要的object
public class QuestButton : MonoBehaviour {
	private int id;
	private GameObject btnObj;

	/// <summary>
	/// Each call creates a new GameObject carrying only this component.
	/// </summary>
	public static QuestButton CreateNewQuestButton()
	{
		var cBtnObj = new GameObject("QuestButton");
		var btn = cBtnObj.AddComponent<QuestButton>();
		return btn;
	}

	public void SetInfo()
	{
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
