namespace GKClient
{
    /// <summary>
    /// Button layouts of an alert, as AlertInfo flag bits: LEFT is the confirm button alone
    /// (CONFIRM_BIT), RIGHT adds the cancel button to its right (CONFIRM_BIT | CANCEL_BIT).
    /// </summary>
    public static class ButtonFlag
    {
        public const int LEFT = 0x2;
        public const int RIGHT = 0x2 | 0x4;
    }
}
