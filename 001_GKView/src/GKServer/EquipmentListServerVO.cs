namespace GKServer
{
    /// <summary>
    /// Reply to 13501 and 13502, the player's equipment (all of it, or what is worn); EquipProxy takes it whole.
    /// </summary>
    public class EquipmentListServerVO
    {
        /// <summary>
        /// Each piece's power, by its equipment id.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, long> power;
    }
}
