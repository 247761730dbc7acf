/*
 * Walks every city building and compares whether its requirements are met now with the state
 * stored in its currentCheckStatus. It then broadcasts only the changes, as one
 * CheckBuildingUpgradeNotification for buildings that became ready (true) and one for those that
 * stopped being ready (false). Once PlayerProxy reports FTEComplete, it also starts or stops the
 * quest tutorial monitor's claim prompt.
 */
using System.Collections.Generic;

using SELSAVIO.MVC;
using GKClient;

public class CheckUpgradeCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        List<long> activeBuildingIds = new List<long>();
        List<long> disableBuildingIds = new List<long>();

        foreach (BuildingVO buildingVO in CityProxy.Instance.City.Buildings)
        {
            bool currentStatus = buildingVO.CheckRequirements();

            if (currentStatus)
            {
                // currentCheckStatus is a latch, 0 or 1, that holds the last reported state. For
                // example, met now with 0 stored adds the id to the active list and sets 1; met
                // again on the next run adds nothing.
                if (buildingVO.currentCheckStatus == 0)
                {
                    activeBuildingIds.Add(buildingVO.id);
                    buildingVO.currentCheckStatus = 1;
                }
            }
            else
            {
                if (buildingVO.currentCheckStatus == 1)
                {
                    disableBuildingIds.Add(buildingVO.id);
                    buildingVO.currentCheckStatus = 0;
                }
            }
        } 

        // Each list is sent only when it is non-empty, so a run with no transitions sends nothing.
        if (activeBuildingIds.Count > 0)
        {
            SendNotification(new CheckBuildingUpgradeNotification(activeBuildingIds, true));
        }

        if (disableBuildingIds.Count > 0)
        {
            SendNotification(new CheckBuildingUpgradeNotification(disableBuildingIds, false));
        }
        if (PlayerProxy.Instance.FTEComplete)
            CheckClaimTask();
    }

    void CheckClaimTask()
    {

        PlayerVO playerMO = PlayerProxy.Instance.playerVO;

        int waitCollectMinRes = 500;

        QuestTutorialMonitorMediator mediator = base.Facade.RetrieveMediator("questTutorialMonitor") as QuestTutorialMonitorMediator;
        long wood = playerMO.wood;
        long food = playerMO.food;
        // Stone and ore count as exactly 500 when CityProxy does not display them, so a hidden
        // resource never falls under the threshold.
        long stone = CityProxy.Instance.IsResDisplay(ResourceConstants.STONE) ? playerMO.stone : waitCollectMinRes;
        long iron = CityProxy.Instance.IsResDisplay(ResourceConstants.ORE) ? playerMO.ore : waitCollectMinRes;
       
        if (mediator != null && mediator.ViewComponent != null)
        {
            QuestTutorialMonitor questTutorialMonitor = mediator.ViewComponent as QuestTutorialMonitor;
            if (questTutorialMonitor == null) return;

			// The claim monitor runs only when at least one resource is below 500 and TaskProxy
			// has a claim task; in every other case it is stopped.
			if (wood < waitCollectMinRes || food < waitCollectMinRes || stone < waitCollectMinRes || iron < waitCollectMinRes)
			{
                if (TaskProxy.Instance.HaveClaimTask)
                {
                    questTutorialMonitor.StartClaimMonitor();
                }
                else
                {
                    questTutorialMonitor.StopClaimMonitor();	
                }
            }
            else
            {
                questTutorialMonitor.StopClaimMonitor();
            }
        }

    }
}
