/*
 * Executes SQL commands whose parameters come from an ITableReader. It also switches identity
 * insert per table and named triggers per table on and off.
 */
using System.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface IDBWriter
    {
        void Execute(SqlCommand command, ITableReader parameters);
        
        void EnableIdentityInsert(string tableName);
        void DisableIdentityInsert(string tableName);
        
        void DisableTrigger(string triggerName, string tableName);
        void EnableTrigger(string triggerName, string tableName);
    }
}
