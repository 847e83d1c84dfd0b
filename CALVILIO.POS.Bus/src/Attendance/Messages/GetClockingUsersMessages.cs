/*
 * Request and response pair for fetching clocking users: the request carries no fields, and the
 * response holds the users as an array of ClockingUserDTO entries.
 */
using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    [TypeScriptMessage]
    public class GetClockingUsersRequest : AbstractMessage
    {
        public GetClockingUsersRequest() { }
    }

    [TypeScriptMessage]
    public class GetClockingUsersResponse : AbstractMessage
    {
        public GetClockingUsersResponse()
        {
            // An empty array, never null, when no user shows in clockings.
            Users = [];
        }

        public ClockingUserDTO[] Users { get; set; }
    }
}
