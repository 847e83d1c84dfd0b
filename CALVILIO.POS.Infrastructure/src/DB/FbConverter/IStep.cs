/*
 * Describes one migration step, tied to a table name and executed with a DataSyncListener.
 */
using CALVILIO.POS.Infrastructure.DB.FbConverter.Impl;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface IStep
    {
        string TableName { get; }
        void Execute(DataSyncListener listener);
    }
}
