/*
 * Request listing the TimeFrameDTO items to validate, using the Reporting DTOs. TimeFrames starts
 * as a zero-length array rather than null, and IsBlocking is left unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateTimeFramesRequest : AbstractMessage
    {
        public ValidateTimeFramesRequest()
        {
            this.TimeFrames = new TimeFrameDTO[0];
        }

        public TimeFrameDTO[] TimeFrames { get; set; }
    }
}
