using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    /// <summary>
    /// Clocks in the status's user at the sender's terminal, on its business day and clock-in time.
    /// </summary>
    [TypeScriptMessage]
    public class RegisterClockInRequest : AbstractMessage
    {
        public RegisterClockInRequest()
        {
            WorkingPeriodStatus = new WorkingPeriodStatusDTO();
        }

        public WorkingPeriodStatusDTO WorkingPeriodStatus { get; set; }
    }

    [TypeScriptMessage]
    public class RegisterClockInResponse : AbstractMessage
    {
        public RegisterClockInResponse() { }
    }
}
