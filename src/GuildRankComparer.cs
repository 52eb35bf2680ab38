/*
 * Orders guilds by level, highest first, and then by activity, highest first.
 */
using UnityEngine;
using System.Collections;
using QuadeNo;

public class GuildRankComparer : IComparer
{
    #region IComparer 成员

    int IComparer.Compare(object x, object y)
    {
        SGuildListInfo a = x as SGuildListInfo;
        SGuildListInfo b = y as SGuildListInfo;
		
		if(a.byLevel != b.byLevel)
			return b.byLevel - a.byLevel;
        return (int)(b.dwActivity - a.dwActivity);
    }

    #endregion
}
