/// <summary>
/// An event that finishes or advances a tutorial step. condValue null matches any value, else it
/// is compared as an int (an EN_CliProto_MessageId for Cond_ProtoRecv).
/// </summary>
public class HelpStepTriggerCondition
{
	public HelpStepTriggerConditionType condType;
	public object condValue;
}
