using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// A purchasable pack as the store screens show it: its row (IapGDS), how many were bought and
    /// may still be, its place in its list and the packs grouped with it. isShowComplete marks a
    /// copy built only to show what a finished purchase gave.
    /// </summary>
    public class IapVO
    {
        public int IapId;
        public int buyCount;
        public int leftCount;
        public IapGDS IapGDS;
        public int index;
        public List<IapGDS> groupList;
        public bool isShowComplete;

        public IapVO(int iapId, int buyCount, int leftCount, IapGDS iapGDS, int index, List<IapGDS> groupList)
        {
            this.IapId = iapId;
            this.buyCount = buyCount;
            this.leftCount = leftCount;
            this.IapGDS = iapGDS;
            this.index = index;
            this.groupList = groupList;
        }
    }
}
