/*
 * Wraps an exception together with the data row that caused it into a SyncException.
 */
using CALVILIO.POS.Common.Exceptions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface ISyncExceptionFactory
    {
        SyncException Create(Exception ex, DataRow row);
    }
}
