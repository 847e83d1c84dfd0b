/*
 * Copies one table's rows through a writer, reporting progress to a listener.
 */
using CALVILIO.POS.Infrastructure.DB.FbConverter.Impl;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface ITableSynchronizer
    {
        void Sync(ITableReader table, IDBWriter db, DataSyncListener listener);
    }
}
