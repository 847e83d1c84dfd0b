/*
 * Keeps print result bytes by Guid; Retrieve returns a Maybe, so a lookup can yield nothing.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services;

public interface IWebPrintResultStore
{
    void Store(Guid id, byte[] data);
    Maybe<StoredPrintResult> Retrieve(Guid id);
}
