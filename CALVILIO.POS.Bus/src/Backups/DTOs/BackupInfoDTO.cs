using System;

namespace CALVILIO.POS.Bus.Backups.DTOs
{
    /// <summary>
    /// Name, size in bytes and date of one backup file found in the backup folder.
    /// </summary>
    public class BackupInfoDTO
    {
        public BackupInfoDTO()
        {
            Name = string.Empty;
            Size = 0;
            Date = DateTime.MinValue;
        }

        public string Name { get; set; }
        public long Size { get; set; }
        public DateTime Date { get; set; }
    }
}
