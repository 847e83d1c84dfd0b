/*
 * Reply message returning the product margins by family report as bytes, with Report initialised
 * to an empty array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetProductMarginsByFamilyFileReportResponse : AbstractMessage
    {
        public GetProductMarginsByFamilyFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
