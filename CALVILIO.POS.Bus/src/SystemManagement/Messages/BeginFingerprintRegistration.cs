/*
 * Two AbstractMessage types: a request with no properties of its own, and a response returning a
 * RegistrationId Guid that the constructor sets to Guid.Empty until something assigns it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class BeginFingerprintRegistrationRequest : AbstractMessage
    {
        public BeginFingerprintRegistrationRequest()
        {
            // No properties needed - simple trigger message
        }
    }

    [TypeScriptMessage]
    public class BeginFingerprintRegistrationResponse : AbstractMessage
    {
        public BeginFingerprintRegistrationResponse()
        {
            RegistrationId = Guid.Empty;
        }

        public Guid RegistrationId { get; set; }
    }
}
