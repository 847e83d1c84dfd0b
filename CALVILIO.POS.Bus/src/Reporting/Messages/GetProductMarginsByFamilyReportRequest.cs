using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    /// <summary>
    /// Get request for product sales by margin and by family report
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductMarginsByFamilyReportRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductMarginsByFamilyReportRequest()
        {
            // Both dates default to DateTime.MinValue and must be set by the caller.
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            // Family and group filters start empty, never null.
            FamiliesIds = new int[0];
            // Unsold products and delivery notes are excluded by default.
            IncludeNotSoldProducts = false;
            IncludeDeliveryNotes = false;
            // SortOrder starts empty, not null. Its meaning is decided by the consumer.
            SortOrder = String.Empty;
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
        /// Gets and sets the family ids
        /// </summary>
        public int[] FamiliesIds { get; set; }

        /// <summary>
        /// Gets and sets the include not sold products property
        /// </summary>
        public bool IncludeNotSoldProducts { get; set; }

        /// <summary>
        /// Gets and sets the include delivery notes property
        /// </summary>
        public bool IncludeDeliveryNotes { get; set; }

        /// <summary>
        /// Gets and sets the sort order string
        /// </summary>
        public String SortOrder { get; set; }
    }
}
