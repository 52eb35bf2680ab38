/*
 * Declares five empty message classes with no fields or methods.
 */
using UnityEngine;


/// <summary>
/// 竞技场的几种消息内容
/// </summary>
public class BATTLE_MSG
{
	
}

public class FRIEND_MSG
{
	
}

public class MERCENARY_MSG
{
	
}

public class GIFT_MSG
{
	
}

public class WANTED_MSG
{

	
}
