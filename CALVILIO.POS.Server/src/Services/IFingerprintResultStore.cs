/*
 * Stores a user id under a Guid, retrieves the fingerprint result as a Maybe, and removes it by
 * registration id.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Common;
    using System;

    public interface IFingerprintResultStore
    {
        void Store(Guid id, int userId);
        Maybe<FingerprintResult> Retrieve(Guid id);
        void Remove(Guid registrationId);
    }
}
