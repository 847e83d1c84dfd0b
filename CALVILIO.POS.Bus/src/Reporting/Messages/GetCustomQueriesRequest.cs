namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get request to retrieve the custom queries to put in the report menu
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomQueriesRequest : AbstractMessage
    {
    }
}
