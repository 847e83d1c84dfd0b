/*
 * Reply message that carries a finished report as a raw byte array, which the constructor starts
 * empty instead of null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetGlobalSalesSummaryFileReportResponse : AbstractMessage
    {
        public GetGlobalSalesSummaryFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
