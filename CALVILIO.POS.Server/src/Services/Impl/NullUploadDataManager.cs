/*
 * Satisfies IUploadDataManager with Start, Awake and Stop that all do nothing, so calling them in
 * any order is harmless.
 */
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullUploadDataManager : IUploadDataManager
    {
        public void Start()
        {
            // do nothing
        }

        public void Awake()
        {
            // do nothing
        }

        public void Stop()
        {
            // do nothing
        }
    }
}
