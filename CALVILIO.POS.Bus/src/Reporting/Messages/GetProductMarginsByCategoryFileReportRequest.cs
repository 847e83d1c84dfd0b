/*
 * Request message, marked blocking, for a product margins by category report file, filtered by
 * date range, PosGroupsIds and FamiliesIds, with a free-text SortOrder and switches for details,
 * unsold products and delivery notes.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductMarginsByCategoryFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// SortOrder starts as an empty string and both id arrays as empty arrays, so none of them
        /// is null; every switch is off and FileType is PDF.
        /// </summary>
        public GetProductMarginsByCategoryFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            SortOrder = string.Empty;
            FamiliesIds = new int[0];
            ShowProductDetails = false;
            IncludeNotSoldProducts = false;
            FileType = ReportFileType.PDF;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string SortOrder { get; set; }
        public int[] FamiliesIds { get; set; }
        public bool ShowProductDetails { get; set; }
        public bool IncludeNotSoldProducts { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}
