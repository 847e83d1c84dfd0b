/*
 * Applies database migrations, sets the version on an empty database, and reports the highest
 * migration version and the current one.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB
{
    public interface IDBUpdater
    {
        void Update();
        
        Version GetMaxMigrationVersion();
        
        void SetVersionToEmptyDB();

        Version GetDBVersion();
    }
}
