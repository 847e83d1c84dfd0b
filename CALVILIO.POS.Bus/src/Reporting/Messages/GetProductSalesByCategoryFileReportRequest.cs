namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using System;

    /// <summary>
    /// Get request to retrieve the product sales by category report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByCategoryFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductSalesByCategoryFileReportRequest()
        {
            // From and To default to DateTime.MinValue and must be set by the caller.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // Group and category filters start empty, never null.
            PosGroupsIds = new int[0];
            CategoriesIds = new int[0];
            // Unsold products and delivery notes are excluded by default. SortOrder is not
            // initialised here, so it stays null unless the caller sets it.
            IncludeNotSoldProducts = false;
            IncludeDeliveryNotes = false;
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
        /// Gets and sets the categories ids
        /// </summary>
        public int[] CategoriesIds { get; set; }

        /// <summary>
        /// Gets and sets the include not sold products property
        /// </summary>
        public bool IncludeNotSoldProducts { get; set; }

        /// <summary>
        /// Gets and sets the sort order
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// Gets and sets the include delivery notes
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }
    }
}
