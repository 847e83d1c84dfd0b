/*
 * Reply message returning the invoices-by-customer report as bytes, with Report set to an empty
 * array on construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetInvoicesByCustomerFileReportResponse : AbstractMessage
    {
        public GetInvoicesByCustomerFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
