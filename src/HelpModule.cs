using System.Collections;

/// <summary>
/// One tutorial module: the condition that starts it, its first step and its steps by id.
/// </summary>
public class HelpModule
{
	public int moduleId;
	public HelpModuleTriggerCondition moduleCond = new HelpModuleTriggerCondition();
	public int firstStepId;
	public Hashtable steps = new Hashtable();	// stepId -> HelpStep
}
