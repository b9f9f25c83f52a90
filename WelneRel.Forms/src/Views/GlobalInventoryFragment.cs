using System;
using WelneRel.Core;

namespace WelneRel.Forms.Views
{
    public class GlobalInventoryFragment
    {
        /// <summary>
        /// The gear item property that tells the given type, and the inclusive range of its values
        /// that the game data gives gear items of that type: EquipmentType, the type's own number.
        /// </summary>
        public static Tuple<string, int, int> GetPropertiesForGearType(EquipmentType type)
        {
            return Tuple.Create("EquipmentType", (int)type, (int)type);
        }
    }
}
