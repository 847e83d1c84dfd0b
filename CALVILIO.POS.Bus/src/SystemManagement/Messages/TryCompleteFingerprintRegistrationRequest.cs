/*
 * Request message naming a fingerprint registration by Guid; RegistrationId starts as Guid.Empty
 * until a sender assigns one.
 */
using System;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class TryCompleteFingerprintRegistrationRequest : PosMessages.AbstractMessage
    {
        public TryCompleteFingerprintRegistrationRequest()
        {
            // default values
            RegistrationId = Guid.Empty;
        }   

        public Guid RegistrationId { get; set; }
    }
}
