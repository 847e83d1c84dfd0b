namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get response with the custom query with its params to filter
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomQueryParamsResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomQueryParamsResponse()
        {
            // Name and description start empty, never null, so the client can display them without
            // null handling.
            QueryName = string.Empty;
            QueryDescription = string.Empty;
            // Portrait is the default page orientation when the handler does not set one.
            QueryPDFOrientation = PDFOrientation.Portrait;
            // Params starts empty, so a query without filter controls renders with no parameter
            // inputs.
            Params = new CustomQueryParamControlDTO[0];
            // IsAuthorized starts false, so a response that is never filled in denies execution by
            // default. A handler must set it to true explicitly to allow the report.
            IsAuthorized = false;
        }

        /// <summary>
        /// Gets and sets the query name
        /// </summary>
        public string QueryName { get; set; }

        /// <summary>
        /// Gets and sets the description
        /// </summary>
        public string QueryDescription { get; set; }

        /// <summary>
        /// Gets and sets the page orientation while printing to PDF
        /// </summary>
        public PDFOrientation QueryPDFOrientation { get; set; }

        /// <summary>
        /// Gets and sets the param controls that allow to filter the result
        /// </summary>
        public CustomQueryParamControlDTO[] Params { get; set; }

        /// <summary>
        /// Gets and sets a flag value to indicate if the user is allowed to execute the report
        /// </summary>
        public bool IsAuthorized { get; set; }
    }
}
