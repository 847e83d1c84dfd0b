/*
 * Reply message carrying the product stocks report bytes, with Report initialised to an empty
 * array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductStocksFileReportResponse : AbstractMessage
    {
        public GetProductStocksFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
