/*
 * Holds the restore mode chosen in the confirm view for a restore.
 */
namespace CALVILIO.POS.ApplicationCore.Backup
{
    using Infrastructure.Backup;

    public class RestoreOptions
    {        
        public RestoreMode RestoreMode { get; set; }
    }
}
