/*
 * Describes one equipment activity from an externally set equips list. The first entry supplies
 * the outer value, group key and group order, with 0 or empty returned when the list is null or
 * empty. The group key serves both as the localization key for Name and as the lookup key for the
 * activity monster's avatar.
 */
using System.Collections.Generic;
namespace GKClient
{
	public class EquipActivityVO : GKClientVO
	{
		public	List<EquipClassGDS> equips;
		public bool isOpen;
		public EquipActivityVO()
		{

		}
		public int EquipOuter
		{
			get {
                if (equips != null && equips.Count > 0)
                {
                    return equips[0].EQUIP_OUTER;
                }
                return 0;
			}
		}

		public string EquipGroup
		{
			get {
                if (equips != null && equips.Count > 0)
                {
                    return equips[0].EQUIP_GROUP;
                }
                return string.Empty;
            }
		}
		
		public int EquipGroupOrder
		{
			get {
                if (equips != null && equips.Count > 0)
                {
                    return equips[0].EQUIP_GROUP_ORDER;
                }
                return 0;
			}
		}

		public string Name
		{
			get
			{
				return SELSAVIO.I18N.I18n.T(EquipGroup);
			}
		}

        private int _monsterAvatar = 0;
        public int MonsterAvatar
        {
            get
            {
                // 0 marks the avatar as not yet loaded, so if no monster is found the lookup
                // repeats on every read. Once cached, the avatar is kept even if equips change
                // later.
                if(_monsterAvatar == 0)
                {
                    int monsterId = EquipProxy.Instance.getActivityMonsterID(this.EquipGroup);
                    if (monsterId > 0 && GDSManager.Instance.monsterGDS.ContainsKey(monsterId))
                    {
                        MonsterGDS monsterGds = GDSManager.Instance.monsterGDS[monsterId];
                        this._monsterAvatar = monsterGds.AVATAR;
                    }
                }
                return _monsterAvatar;
            }
        }
	}
}
