/*
 * Request and response messages for a sales report by sale location. The request filters by a date
 * range and POS group ids. The response starts with an empty report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetSaleLocationSalesReportRequest : AbstractMessage
{
    public GetSaleLocationSalesReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // PosGroupsIds starts empty rather than null, so a new request lists no POS groups.
        PosGroupsIds = new int[] { };
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }
}

[TypeScriptMessage]
public class GetSaleLocationSalesReportResponse : AbstractMessage
{
    public GetSaleLocationSalesReportResponse()
    {
        Report = new SaleLocationSalesReportDTO();
    }

    public SaleLocationSalesReportDTO Report { get; set; }
}
