/*
 * Carries one system notice's text in displayInfo.
 */
using UnityEngine;

public class SystemNoticesDisplay
{
	public string displayInfo;     //发送信息
}
