/*
 * Wraps one equipment gem by id and count. The constructor finds the gem's row in equipGemGDS and
 * its item row in itemGDS. Name, class name, description and icon are then resolved lazily through
 * EquipProxy, ItemProxy and I18n and cached. getGemBuffsString turns the gem's parsed buffs into
 * two parallel text columns for display.
 */
using SELSAVIO.MVC;
using System.Text;
using UnityEngine;

namespace GKClient
{
    public class EquipGemVO : GKClientVO
    {
        public ItemGDS itemGDS;
        public EquipGemGDS gds;
        private int _equip_gem_id;
        private int _count;
        private string _name;
        private string _className;
        private string _desc;
        private string _iconName;

        public EquipGemVO(int equip_gem_id, int count = 0)
        {
            this.count = count;

            // In a fresh instance _equip_gem_id is 0, so this branch runs for any nonzero id. An
            // id of 0 skips it and leaves gds and itemGDS null.
            if (_equip_gem_id != equip_gem_id) 
            {
                _equip_gem_id = equip_gem_id;
                gds = GDSManager.Instance.equipGemGDS.Find(e => e.GEM_ID == equip_gem_id);

                if (GDSManager.Instance.itemGDS.ContainsKey(equip_gem_id))
                {
                    itemGDS = GDSManager.Instance.itemGDS[equip_gem_id];
                }
                else
                {
                    itemGDS = null;
                }
                _name = null;
                _desc = null;
                _iconName = null;
            }
        }

        public int ID { get { return _equip_gem_id; } }

        public int count
        {
            get { return _count; }
            set { _count = value;}
        }

        public int GemLevel 
        {
            get { return gds == null?0:gds.GEM_LEVEL; }
        }

        public string name
        {
            // Cached after the first non-null result; a null from getGemName is fetched again on
            // the next read.
            get { return (_name == null) ? _name = EquipProxy.Instance.getGemName(this) : _name; }
        }

        public string ClassName
        {
            get { return (_className == null) ? _className = EquipProxy.Instance.getGemClassName(gds) : _className; }
        }

        public string desc
        {
            get 
            { 
                if (_desc == null)
                {
                    // The description key is the item NAME plus ".desc"; with no item row the
                    // cached value is an empty string.
                    _desc = itemGDS != null ? SELSAVIO.I18N.I18n.T(itemGDS.NAME + ".desc") : string.Empty;
                }
                return _desc;
            }
        }

        public string IconName
        {
            get { return (_iconName == null) ? _iconName = ItemProxy.Instance.getItemIconName(itemGDS) : _iconName; }
        }

        public StringBuilder[] getGemBuffsString()
        {
            // results[0] holds property names and results[1] the matching values, one line each,
            // so line i of both columns refers to the same buff. With no gds both stay empty.
            StringBuilder[] results = new StringBuilder[]{new StringBuilder(),new StringBuilder()};
            if(gds == null)
            {
                return results;
            }
            float[][] buff;
            gds.ParseGemBuff(out buff);
            foreach (float[] entry in buff)
            {
                int type = (int)entry[0];
                // Entries whose type is 0 or below are skipped.
                if (type > 0)
                {
                    float value = entry[1];
                    string desc = Utils.getPropertyName(type);
                    // A percent sign is added when getPercent returns 0. Values are formatted with
                    // one decimal, so 12.5 gives "12.5" and 3 gives "3.0".
                    string suffix = (PropertyProxy.Instance.getPercent(type) == 0 ? "%" : string.Empty);
                    string text = string.Format("{0:N1}", value);
                    results[0].Append(desc).Append("\n");
                    results[1].Append(text).Append(suffix).Append("\n");
                }
            }

            return results;
        }
	}


}
