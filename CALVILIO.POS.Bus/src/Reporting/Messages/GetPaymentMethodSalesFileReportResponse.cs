/*
 * Reply message carrying the payment method sales report bytes, with Report starting as an empty
 * array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetPaymentMethodSalesFileReportResponse : AbstractMessage
    {
        public GetPaymentMethodSalesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
