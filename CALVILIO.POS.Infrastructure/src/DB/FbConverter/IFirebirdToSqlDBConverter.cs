/*
 * Migrates a Firebird database to SQL from a connection string, polling a cancellation check and
 * sending progress messages to a report callback.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface IFirebirdToSqlDBConverter
    {
        void Migrate(
            string miniConnectionString,
            Func<bool> isCancelled,
            Action<string> report
        );
    }
}
