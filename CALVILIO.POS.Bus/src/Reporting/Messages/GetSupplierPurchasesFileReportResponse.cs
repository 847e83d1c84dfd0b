/*
 * Reply message holding the supplier purchases report as bytes, with Report set to an empty array
 * on construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetSupplierPurchasesFileReportResponse : AbstractMessage
    {
        public GetSupplierPurchasesFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
