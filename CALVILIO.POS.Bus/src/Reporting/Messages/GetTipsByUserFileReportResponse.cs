/*
 * Reply message returning the tips by user report as bytes, with Report initialised to an empty
 * array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTipsByUserFileReportResponse : AbstractMessage
    {
        public GetTipsByUserFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
