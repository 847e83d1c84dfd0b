namespace CALVILIO.POS.Infrastructure.Proxies
{
    /// <summary>
    /// Message types used for reporting purposes
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Unknown is the default value.
        /// </summary>
        Unknown,
        PosCloseOut,
        SystemCloseOut,
    }
}
