namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get request to retrieve a custom query with its params to filter
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomQueryParamsRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomQueryParamsRequest()
        {
            // QueryGuid is kept as a string and starts empty. An unset request therefore carries
            // an empty identifier, never null.
            QueryGuid = string.Empty;
        }

        /// <summary>
        /// Gets and sets the query guid
        /// </summary>
        public string QueryGuid { get; set; }
    }
}
