/*
 * A lazily created singleton that holds the session id, the role id, the current server id and one
 * table of keyed values. Store calls overwrite an existing key. A missing key reads back as an
 * empty string or as null. Strings and objects share the one table, so GetValueByKey returns null
 * for a value that is not a string.
 */
using UnityEngine;
using System.Collections;

public class StoredData
{
	private static StoredData instance = null;
	private Hashtable keyValues = new Hashtable();
	
	public static StoredData Instance()
	{
		if (null == instance)
		{
			instance = new StoredData();
		}
		return instance;
	}

	public string SessionId
	{
		set;
		get;
	}

	public uint RoleId
	{
		set;
		get;
	}

	public void StoreKeyValue(string key,string val)
	{
		if (keyValues.Contains(key))
		{
			keyValues[key] = val;
		}
		else
		{
			keyValues.Add(key,val);
		}
	}
	
	public string GetValueByKey(string key)
	{
		if (keyValues.Contains(key))
		{
			return keyValues[key] as string;
		}
		
		return string.Empty;
	}

	public void StoreKeyObjValue(string key,object val)
	{
		if (keyValues.Contains(key))
		{
			keyValues[key] = val;
		}
		else
		{
			keyValues.Add(key,val);
		}
	}
	
	public object GetObjValueByKey(string key)
	{
		if (keyValues.Contains(key))
		{
			return keyValues[key];
		}
		
		return null;
	}

	public string NowServerId
	{
		get;
		set;
	}
}
