namespace GKClient
{
    /// <summary>
    /// A piece of equipment in the player's storage box: its id (-9999 an empty cell, -99999 a
    /// locked one), whether the player wears it, and its row of the equipment table, which gives
    /// its quality.
    /// </summary>
    public class EquipVO : GKClientVO
    {
        public int ID;
        public bool isEquiped;
        public EquipmentBuffGDS equipmentBuffGDS;
    }
}
