/*
 * Reply message carrying the user logins report bytes; the constructor sets Report to an empty
 * array, not null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetUserLoginsFileReportResponse : AbstractMessage
    {
        public GetUserLoginsFileReportResponse()
        {
            Report = new byte[] { };
        }

        public byte[] Report { get; set; }
    }
}
