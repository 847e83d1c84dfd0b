namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Values are implicit: POS is 0, Server 1; reordering changes them.
    /// </summary>
    public enum MachineType
    {
        POS,
        Server,
        Unknown,
        // The web administration, which the server tells apart from the terminals.
        WebAdmin,
    }
}
