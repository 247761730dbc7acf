/*
 * Holds the cross-server KVK event data for this client and answers whether the event is shown,
 * open or reachable. The instance is registered in the MVC facade under NAME and fetched through
 * Instance. OnRegister starts it with an empty data object, SeedCrossServer replaces that object
 * with server data, and OnRemove clears it. Each query compares the current or given kingdom id
 * and Settings.ServerTime against the list and time fields of crossData.
 */
using SELSAVIO;
using SELSAVIO.MVC;
using System;
using GKServer;

/**
 * 跨服克总督活动数据
 */
public class CrossKVKProxy : Proxy {
    public new const string NAME = "CrossKVKProxy";
    public kvkCrossDataVO crossData;

    public CrossKVKProxy() : base(NAME, null) {

    }

    public override void OnRegister() {
        crossData = new kvkCrossDataVO();
    }

    public override void OnRemove() {
        crossData = null;
    }

    public static CrossKVKProxy Instance {
        get { return Facade.Instance.RetrieveProxy(CrossKVKProxy.NAME) as CrossKVKProxy; }
    }

    /**
     * 播种跨服克总督服务器
     */
    public void SeedCrossServer(kvkCrossDataVO vo, bool isFirst) {
        // The whole object is replaced rather than merged, and listeners learn of it through the
        // chat notification that carries isFirst.
        crossData = vo;
        SendNotification(new ChatNotification("ACTIVE_CROSS_CHANNEL", isFirst));
    }


    public bool isPreOpenCross() {
        if (crossData.is_open == 0) {
            return false;
        }
        // Uses the inclusive show_time..show_end_time window, which is separate from the
        // start_time..end_time window used by IsOpenCross.
        return crossData.cross_world_list.Contains(GKGameVO.kid) && Settings.ServerTime >= crossData.show_time && Settings.ServerTime <= crossData.show_end_time;
    }


    /**
    * 检查跨服活动是否开启 
    */
    public bool IsOpenCross(int kid = -1) {
        if (crossData == null || crossData.is_open == 0) return false;
        // The default -1 stands for the player's own kingdom.
        if (kid == -1) {
            kid = GKGameVO.kid;
        }
        return crossData.cross_world_list.Contains(kid) && Settings.ServerTime >= crossData.start_time && Settings.ServerTime <= crossData.end_time;
    }
    /**
    * 检查是否可以跨服 
    */
    public bool canCross(int targetKingdom) {
        // While the city is already in a cross KVK, this returns false for every target kingdom.
        if (CityProxy.Instance.isCrossKVK()) {
            return false;
        }
        return IsOpenCross(targetKingdom);
    }

    public int endTime {
        get {
            // Counts down to end_time in ServerTime units and goes negative once the event has
            // ended.
            return crossData.end_time - Settings.ServerTime;
        }
    }
}
