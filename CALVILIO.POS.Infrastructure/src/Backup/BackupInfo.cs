/*
 * Immutable record of one backup file: short name, full path, byte size and creation time. It is
 * built directly or by FromFile, which reads all four values from the file on disk.
 */
using System;
using System.IO;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Backup
{
    public class BackupInfo
    {
        private readonly DateTime date;
        private readonly string fileName;
        private readonly string name;
        private readonly long size;

        public BackupInfo(string name, string fileName, long size, DateTime date)
        {
            this.name = name;
            this.fileName = fileName;
            this.size = size;
            this.date = date;
        }

        public string Name
        {
            get { return name; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public long Size
        {
            get { return size; }
        }

        public double MegaBytesSize
        {
            // Bytes divided by 1024 twice, so 5,242,880 bytes reads as 5.0.
            get { return size/1024f/1024f; }
        }

        public DateTime Date
        {
            get { return date; }
        }

        public static BackupInfo FromFile(string file)
        {
            // A missing path throws ArgumentException with a localized message that includes the
            // path.
            if (!File.Exists(file)) throw new ArgumentException(Localize.Text(Res.Msg.MSG_BACKUP_FILE_DOESNT_EXIST, file));

            var fileInfo = new FileInfo(file);
            // Name drops the extension and FileName keeps the full path. Date is the creation
            // time, which is the value backup listings sort by.
            return new BackupInfo(Path.GetFileNameWithoutExtension(fileInfo.Name), fileInfo.FullName, fileInfo.Length, fileInfo.CreationTime);
        }
    }
}
