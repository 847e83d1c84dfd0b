namespace CALVILIO.POS.Bus.Backups.DTOs
{
    /// <summary>
    /// The server's automatic backup settings: whether backups are made, how many are kept, and
    /// the fixed hours at which they are made, as text.
    /// </summary>
    public class BackupSettingsDTO
    {
        public BackupSettingsDTO()
        {
            AutoCreateBackup = false;
            MaxRollBackupsNumber = 0;
            FixedHoursAsString = string.Empty;
        }

        public bool AutoCreateBackup { get; set; }
        public int MaxRollBackupsNumber { get; set; }
        public string FixedHoursAsString { get; set; }
    }
}
