/*
 * Request message, marked blocking, for a product margins by family report file; its members and
 * defaults match the by-category request exactly.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductMarginsByFamilyFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Both dates start at MinValue, SortOrder is empty, PosGroupsIds and FamiliesIds are empty
        /// arrays, all switches are off and FileType is PDF.
        /// </summary>
        public GetProductMarginsByFamilyFileReportRequest()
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
