using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    /// <summary>
    /// Looks up the clocking user of a card number. CardNumber starts empty.
    /// </summary>
    [TypeScriptMessage]
    public class GetClockingUserByCardNumberRequest : AbstractMessage
    {
        public GetClockingUserByCardNumberRequest()
        {
            CardNumber = string.Empty;
        }

        public string CardNumber { get; set; }
    }

    /// <summary>
    /// User is an empty instance with Id 0 when no user has the card.
    /// </summary>
    [TypeScriptMessage]
    public class GetClockingUserByCardNumberResponse : AbstractMessage
    {
        public GetClockingUserByCardNumberResponse()
        {
            User = new ClockingUserDTO();
        }

        public ClockingUserDTO User { get; set; }
    }
}
