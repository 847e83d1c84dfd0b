/*
 * Request and response messages for a product sales report grouped by user. The request carries
 * only a date range, POS group ids and a delivery-note switch. The response starts with an empty
 * report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByUserReportRequest : AbstractMessage
    {
        public GetProductSalesByUserReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            // PosGroupsIds starts as an empty array rather than null, so code reading a new
            // request can enumerate it at once.
            PosGroupsIds = new int[] { };
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public bool IncludeDeliveryNotes { get; set; }
    }

    [TypeScriptMessage]
    public class GetProductSalesByUserReportResponse : AbstractMessage
    {
        public GetProductSalesByUserReportResponse()
        {
            Report = new ProductSalesByUserReportDTO();
        }

        public ProductSalesByUserReportDTO Report { get; set; }
    }
}
