/*
 * Creates and restores database backups through a connection string, and checks that a backup's
 * server identifier is compatible with the target server.
 */
namespace CALVILIO.POS.Infrastructure.Backup
{
    public interface IDBBackup
    {
        void Create(string connectionString, string backupFileName);
        
        void Restore(string connectionString, string backupFileName);
        
        string FileExtension { get; }
        
        string GetDBServerIdentifier(string connectionString);

        void AssertDBServerIsCompatible(string connectionString, string dbServerIdentifier);
    }
}
