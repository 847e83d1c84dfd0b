namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get occupancy widget request
    /// </summary>
    [TypeScriptMessage]
    public class GetOccupancyWidgetRequest : AbstractMessage
    {
    }
}
