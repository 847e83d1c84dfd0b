/*
 * Response message reporting IsCompleted, which is false by default, and a Result byte array that
 * starts at zero length rather than null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class TryCompleteFingerprintRegistrationResponse : PosMessages.AbstractMessage
    {
        public TryCompleteFingerprintRegistrationResponse()
        {
            IsCompleted = false;
            Result = new byte[0];
        }

        public bool IsCompleted { get; set; }
        public byte[] Result { get; set; }
    }
}
