/*
 * Starts and stops background services, with Start reporting text through a callback.
 */
using System;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IBackgroundServiceManager
    {
        void Start(Action<string> report);
        void Stop();
    }
}
