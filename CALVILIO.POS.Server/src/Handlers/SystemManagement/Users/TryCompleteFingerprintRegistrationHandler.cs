/*
 * Polls for the outcome of a fingerprint registration: it looks up the stored result by
 * registration id and reports whether fingerprint data has arrived, together with the bytes.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class TryCompleteFingerprintRegistrationHandler :
        AutoCommitMessageHandler<TryCompleteFingerprintRegistrationRequest>
    {
        private readonly IFingerprintResultStore store;

        public TryCompleteFingerprintRegistrationHandler(IFingerprintResultStore store)
        {
            this.store = store;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(
            TryCompleteFingerprintRegistrationRequest request)
        {
            var result = this.store.Retrieve(request.RegistrationId);
            // No stored result, or one with empty data, counts as not completed and yields an
            // empty buffer.
            bool isCompleted = result.Convert(x => x.Data.Length > 0).GetValueOr(false);
            var buffer = result.Convert(x => x.Data).GetValueOr(new byte[] { });
            if (isCompleted)
            {
                // The entry is removed only once data exists, so earlier polls leave it in place
                // and a completed result is handed out a single time.
                this.store.Remove(request.RegistrationId);
            }

            return new TryCompleteFingerprintRegistrationResponse
            {
                IsCompleted = isCompleted,
                Result = buffer
            };
        }
    }
}
