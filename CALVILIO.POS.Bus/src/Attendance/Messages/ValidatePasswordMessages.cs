using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.Messages
{
    /// <summary>
    /// Checks a user's password for the sender's machine type. Password starts empty.
    /// </summary>
    [TypeScriptMessage]
    public class ValidatePasswordRequest : AbstractMessage
    {
        public ValidatePasswordRequest()
        {
            UserId = 0;
            Password = string.Empty;
        }

        public int UserId { get; set; }

        public string Password { get; set; }
    }

    [TypeScriptMessage]
    public class ValidatePasswordResponse : AbstractMessage
    {
        public ValidatePasswordResponse()
        {
            Valid = false;
        }

        public bool Valid { get; set; }
    }
}
