using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    /// <summary>
    /// Clocks out the status's user at the sender's terminal at the status's clock-out time.
    /// </summary>
    [TypeScriptMessage]
    public class RegisterClockOutRequest : AbstractMessage
    {
        public RegisterClockOutRequest()
        {
            WorkingPeriodStatus = new WorkingPeriodStatusDTO();
        }

        public WorkingPeriodStatusDTO WorkingPeriodStatus { get; set; }
    }

    [TypeScriptMessage]
    public class RegisterClockOutResponse : AbstractMessage
    {
        public RegisterClockOutResponse() { }
    }
}
