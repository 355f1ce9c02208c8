/*
 * Data built each time the item collection screen opens: skill slots per piece of equipment, perks
 * per weapon, and the player's own perk list.
 */
using System.Collections.Generic;
using GameBase;
using GameConfig;

namespace Mellenex.Data
{
	/// <summary>
	/// 道具库的集合数据(给每次进入道具集合界面使用)
	/// </summary>
    public class InventoryCollection
    {
        /// <summary>
        /// 武器技能数据
        /// </summary>
        public Dictionary<int, (List<int> effectedSlots, List<int> triggerSkills)> mEquipSkillCollection = new Dictionary<int, (List<int>, List<int>)>();

        public Dictionary<int,(List<int>,List<Perk>)> mEquipPerkCollection = new Dictionary<int, (List<int>, List<Perk>)>();

        public List<Perk> mPlayerPerkCollection = new List<Perk>();
        public void AddPerkToWeapon(int equipId,Perk perk)
        {
            // An equip id with no entry is ignored. The entry's perk list must already exist,
            // because perks are only appended to it here, never created.
            if(!mEquipPerkCollection.TryGetValue(equipId, out var perks))
            {
                return;
            }

            perks.Item2.Add(perk);
        }            

    }
}
