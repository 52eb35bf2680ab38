/*
 * Abstract base component for a message: subclasses store their payload in SetInfo, report their
 * type in GetMsgType and fill a display object in CreateShowObj, which fetches it from the pool
 * only on the first call and reuses it after that.
 */
using UnityEngine;

/// <summary>
/// 接口类（消息接口）  消息里面可以包含 各种形式的消息
/// </summary>
public abstract class IMessage : MonoBehaviour
{
	//时间
	private int time;
	public int messageTime
	{
		get
		{
			return time;
		}
		set
		{
			time = value;
		}
	}
	
	public GameObject myShowObj;
	public GameObject ShowObj
	{
		get
		{
			return myShowObj;
		}
	}
	
	public abstract void SetInfo( uint sendTime, object obj );
	
	public abstract ENMessageType GetMsgType();
	
	/// <summary>
	/// Creates a new GameObject named after T and attaches T to it, returning it typed as the base.
	/// </summary>
	public static IMessage CreateNewMsg<T>() where T:IMessage
	{
		GameObject go = new GameObject(  typeof(T).ToString());
		T msg = go.AddComponent<T>();
		return msg as IMessage;
	} 
	
	public virtual GameObject CreateShowObj( string prefabPath )
	{
		if( myShowObj == null )
		{
			myShowObj = PoolManager.Instance().FetchObj( prefabPath );
		}
		return myShowObj;
	}
}
