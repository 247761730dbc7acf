using SELSAVIO.MVC;

/// <summary>
/// Makes the quest hint (QuestTutorialMonitor) reachable by name for the upgrade check.
/// </summary>
public class QuestTutorialMonitorMediator : Mediator
{
	public new const string NAME = "questTutorialMonitor";

	public QuestTutorialMonitorMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}
}
