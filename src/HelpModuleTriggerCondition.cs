/// <summary>
/// An event that starts a tutorial module: a level reached or the id of the next quest task.
/// </summary>
public class HelpModuleTriggerCondition
{
	public HelpModuleTriggerConditionType condType;
	public int condValue;
}
