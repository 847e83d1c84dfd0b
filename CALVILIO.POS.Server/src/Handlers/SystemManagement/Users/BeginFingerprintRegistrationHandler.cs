/*
 * Starts a fingerprint registration. It creates a fresh random registration id, records in the
 * result store that the id belongs to the requesting user, and returns only that id to the caller.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class BeginFingerprintRegistrationHandler : AutoCommitMessageHandler<BeginFingerprintRegistrationRequest>
    {
        private readonly IFingerprintResultStore store;

        public BeginFingerprintRegistrationHandler(IFingerprintResultStore store)
        {
            this.store = store;
        }

        protected override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Process(BeginFingerprintRegistrationRequest request)
        {
            // A new Guid per request keeps separate registrations by the same user apart.
            var registrationId = Guid.NewGuid();
            store.Store(registrationId, request.Sender.UserId.Value);
            return new BeginFingerprintRegistrationResponse { RegistrationId = registrationId };
        }
    }
}
