/*
 * Three comparers for the member list's ArrayList.Sort. Each places higher byTitle values first;
 * ties are then broken by contribution from high to low, join time from early to late, or last
 * login from early to late.
 */
using System.Collections;

public class ContributeSort: IComparer
{
    int IComparer.Compare(object x, object y)
    {
        SGuildMemberInfo a = x as SGuildMemberInfo;
        SGuildMemberInfo b = y as SGuildMemberInfo;

        if (a.byTitle != b.byTitle)
            return b.byTitle - a.byTitle;
        // Example: contributions 30 and 50 give 50 - 30 = 20, which is positive, so the 50 member
        // sorts before the 30 member.
        return (int)(b.dwContribution - a.dwContribution);
    }
}

public class JoinTimeSort : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        SGuildMemberInfo a = x as SGuildMemberInfo;
        SGuildMemberInfo b = y as SGuildMemberInfo;
        
        if (a.byTitle != b.byTitle)
            return b.byTitle - a.byTitle;
        // Earlier join time sorts first within the same title; last login below uses the same
        // rule.
        return (int)(a.dwJoinTime - b.dwJoinTime);
    }
}

public class LastLoginTimeSort : IComparer
{
    int IComparer.Compare(object x, object y)
    {
        SGuildMemberInfo a = x as SGuildMemberInfo;
        SGuildMemberInfo b = y as SGuildMemberInfo;

        if (a.byTitle != b.byTitle)
            return b.byTitle - a.byTitle;
        return (int)(a.dwLastLoginTime - b.dwLastLoginTime);
    }
}
