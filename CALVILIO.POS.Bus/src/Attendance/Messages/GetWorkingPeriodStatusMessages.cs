/*
 * Request and response for reading one user's clocking state. The request carries only the user
 * id, and the response returns the status whose IsClockIn decides the next clocking.
 */
using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    /// <summary>
    /// Asks the clocking state of a user at the sender's workplace.
    /// </summary>
    [TypeScriptMessage]
    public class GetWorkingPeriodStatusRequest : AbstractMessage
    {
        public GetWorkingPeriodStatusRequest()
        {
            UserId = 0;
        }

        public int UserId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkingPeriodStatusResponse : AbstractMessage
    {
        public GetWorkingPeriodStatusResponse()
        {
            // Starts as an empty status with null ClockIn and ClockOut, so readers never see a
            // null status object.
            WorkingPeriodStatus = new WorkingPeriodStatusDTO();
        }

        public WorkingPeriodStatusDTO WorkingPeriodStatus { get; set; }
    }
}
