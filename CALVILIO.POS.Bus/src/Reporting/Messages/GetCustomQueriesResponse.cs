namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get response with the custom queries to put in report menu
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomQueriesResponse: AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomQueriesResponse()
        {
            // Queries starts as an empty array, so a menu built from a fresh response simply shows
            // no custom queries instead of failing on null.
            Queries = new CustomQueryInMenuDTO[0];
        }

        /// <summary>
        /// Gets and sets the queries
        /// </summary>
        public CustomQueryInMenuDTO[] Queries { get; set; }
    }
}
