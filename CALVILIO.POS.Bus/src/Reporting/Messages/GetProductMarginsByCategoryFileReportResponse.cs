/*
 * Reply message returning the product margins by category report as bytes, with Report initialised
 * to an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductMarginsByCategoryFileReportResponse : AbstractMessage
    {
        public GetProductMarginsByCategoryFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
