/*
 * An immutable status snapshot for the fingerprint reader, plus the reader contracts. Every
 * ReaderStatus method builds a new instance from the current one, starting from EMPTY. Failure
 * paths clear the verified user and copy the failure text into Message as well.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services
{
    using CALVILIO.POS.Bus.Security.DTOs;

    public class ReaderStatus
    {
        public static readonly ReaderStatus EMPTY = new ReaderStatus(string.Empty, string.Empty, null);

        private ReaderStatus(string message, string failure, int? verifiedUserId)
        {
            Message = message;
            Failure = failure;
            VerifiedUserId = verifiedUserId;
        }

        /// <summary>
        /// Keeps the message and clears any failure.
        /// </summary>
        public ReaderStatus UserVerified(int userId) => new ReaderStatus(Message, "", userId);

        /// <summary>
        /// Keeps failure and verified user; only the message changes.
        /// </summary>
        public ReaderStatus ReportStatus(string message) => new ReaderStatus(message, Failure, VerifiedUserId);

        /// <summary>
        /// Same result as VerificationFailed: message and failure both set to the text, user
        /// cleared.
        /// </summary>
        public ReaderStatus ReportFailure(string failure) => new ReaderStatus(failure, failure, null);

        public ReaderStatus VerificationFailed(string failure) => new ReaderStatus(failure, failure, null);

        public int? VerifiedUserId { get; }

        public string Message { get; }

        public string Failure { get; }
    }

    public interface IFingerprintReader
    {
        bool IsStarted { get; }

        void Start(UserFingerprintDTO[] fingerprints);

        void Stop();

        ReaderStatus GetStatusAndClear();
    }

    public interface ILazyFingerprintReader
    {
        bool Enable { get; set; }

        void Start(UserFingerprintDTO[] fingerprints);

        void Stop();

        ReaderStatus GetStatus();
    }
}
