/*
 * Defines two fingerprint reader contracts. Each starts with an array of user fingerprints and can
 * be stopped. The first reports whether it is running and has a status call that also clears.
 */
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services
{
    public interface IFingerprintReader
    {
        void Start(UserFingerprintDTO[] fingerprints);
        void Stop();

        bool IsStarted { get; }

        ReaderStatus GetStatusAndClear();
    }

    public interface ILazyFingerprintReader
    {
        /// <summary>
        /// This settable switch and the plain GetStatus call are what set the lazy contract apart
        /// from the first one.
        /// </summary>
        bool Enable { get; set; }

        void Start(UserFingerprintDTO[] fingerprints);
        void Stop();
       ReaderStatus GetStatus();
    }
}
