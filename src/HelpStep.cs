/// <summary>
/// One tutorial step: what it shows, the events that finish it and lead on, and the next step
/// (-1 ends the module).
/// </summary>
public class HelpStep
{
	public int stepId;
	public HelpContent content = new HelpContent();
	public HelpStepTriggerCondition finishStepCond = new HelpStepTriggerCondition();
	public HelpStepTriggerCondition nextStepCond = new HelpStepTriggerCondition();
	public int nextStepId = -1;
}
