using UnityEngine;
using QuadeNo;

/// <summary>
/// One of the hero's skills: its template, the layer reached and how often it was used. Hero keeps
/// one per skill of the hero's race and updates them from GC_SKILLS_ACK and the study ack.
/// </summary>
public class Skill : MonoBehaviour
{
    private SSkillTemplate skillConfig;
    private SkillInfo info = new SkillInfo();

    public static Skill CreateNewSkill()
    {
        GameObject obj = new GameObject("Skill");
        return obj.AddComponent<Skill>();
    }

    public uint SkillId
    {
        get { return info.dwSkillId; }
    }

    public uint SkillLevel
    {
        get { return info.wCurLayer; }
        set { info.wCurLayer = (ushort)value; }
    }

    public uint SkillNowDo
    {
        get { return info.dwDoneCount; }
        set { info.dwDoneCount = value; }
    }

    public void SetInfo(SkillInfo skillInfo)
    {
        info = skillInfo;
        skillConfig = ConfigInstance.Instance().GetSkillById(SkillId);
        if (skillConfig == null)
        {
            Debug.LogError("Config not got: " + SkillId);
        }
    }

    /// <summary>
    /// No screen of this client lists skills (UI_15Skill and Res_02Skill are loaded nowhere), so
    /// the new layer only goes to the log.
    /// </summary>
    public void RefreshShowInfo()
    {
        Utility.DebugStr("Skill " + SkillId + " layer " + SkillLevel + " done " + SkillNowDo);
    }
}
