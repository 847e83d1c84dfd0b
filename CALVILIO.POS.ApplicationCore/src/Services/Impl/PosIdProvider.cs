/*
 * Returns the POS id from the stored POS settings, loaded on first request and then reused for the
 * lifetime of this provider.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using System;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class PosIdProvider : IPosIdProvider
    {
        private readonly Lazy<int> posId;

        public PosIdProvider(IObjectPersister<PosSettings> store)
        {
            posId = new Lazy<int>(() => store.Load().PosId);
        }

        public int GetPosId()
        {
            return posId.Value;
        }
    }
}
