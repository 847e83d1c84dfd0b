/*
 * Response message that carries a product sales by offer report. Its constructor fills Report with
 * an empty DTO, so a new response never holds null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetProductSalesByOfferReportResponse : AbstractMessage
{
    public GetProductSalesByOfferReportResponse()
    {
        Report = new ProductSalesByOfferReportDTO();
    }

    public ProductSalesByOfferReportDTO Report { get; set; }
}
