/*
 * Request message, marked blocking, for a product purchases and sales report file, filtered by a
 * date range plus family and category lists, with switches for the purchase data source, delivery
 * notes, size and colour, and limiting output to products with purchases and sales.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductPurchasesAndSalesFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Every array starts empty and every switch false, so a default request carries MinValue
        /// dates, no family or category filter and PDF as the file type.
        /// </summary>
        public GetProductPurchasesAndSalesFileReportRequest()
        {
            From = System.DateTime.MinValue;
            To = System.DateTime.MinValue;
            Families = new FamilyInListDTO[0];
            Categories = new CategoryInListDTO[0];
            FileType = ReportFileType.PDF;
            UseIncomingDeliveryNotesAsPurchaseDataOrigin = false;
            IncludeProductsWithPurchasesAndSalesOnly = false;
            IncludeDeliveryNotes = false;
            IncludeSizeAndColor = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        /// <summary>
        /// Families and Categories carry whole list DTOs from SystemManagement, not the bare int
        /// ids that most other report requests use.
        /// </summary>
        public FamilyInListDTO[] Families { get; set; }
        public CategoryInListDTO[] Categories { get; set; }
        public ReportFileType FileType { get; set; }
        public bool UseIncomingDeliveryNotesAsPurchaseDataOrigin { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
        public bool IncludeProductsWithPurchasesAndSalesOnly { get; set; }
        public bool IncludeSizeAndColor { get; set; }
    }
}
