namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request for product sales by margin and by category report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductMarginsByCategoryReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductMarginsByCategoryReportRequest()
        {
            // From and To default to DateTime.MinValue, so callers must set the period.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // The group and category filters start empty, never null. What an empty filter means
            // is up to the handler.
            PosGroupsIds = new int[0];
            IncludeDeliveryNotes = false;
            // Unsold products and delivery notes are both excluded unless requested.
            IncludeNotSoldProducts = false;
            CategoriesIds = new int[0];
            // SortOrder starts empty, not null. Its accepted values are interpreted elsewhere.
            SortOrder = string.Empty;
        }

        /// <summary>
        /// Gets and sets from date
        /// </summary>
        public DateTime From { get; set; }

        /// <summary>
        /// Gets and sets to date
        /// </summary>
        public DateTime To { get; set; }

        /// <summary>
        /// Gets and sets posGroups Ids
        /// </summary>
        public int[] PosGroupsIds { get; set; }

        /// <summary>
        /// Gets and sets the include delivery notes property
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }

        /// <summary>
        /// Gets and sets the include not sold products property
        /// </summary>
        public bool IncludeNotSoldProducts { get; set; }

        /// <summary>
        /// Gets and sets the categories ids
        /// </summary>
        public int[] CategoriesIds { get; set; }

        /// <summary>
        /// Gets and sets the sort order
        /// </summary>
        public string SortOrder { get; set; }
    }
}
