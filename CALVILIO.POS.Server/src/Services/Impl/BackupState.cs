/*
 * Stores one status message in a "backup.state" file beside the executing assembly and reads it
 * back, retrying each file operation up to 10 times on IOException through Try.To. Report
 * overwrites the whole file, so only the latest message remains.
 */
using System.IO;
using System.Reflection;
using CALVILIO.Common.ExceptionHandling;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class BackupState : IBackupState
    {
        public const string FILE = "backup.state";
        private readonly IFileSystem fileSystem;

        public BackupState(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        private static string GetFileName()
        {
            return GetFileNameWithPath(FILE);
        }

        public void Report(string message, params object?[] args)
        {
            Try.To(() => fileSystem.WriteAllText(GetFileName(), string.Format(message, args)), And.On<IOException>().Retry(10, 10));
        }

        public string GetLastReport()
        {
            // State starts empty and is replaced only by a read that succeeds.
            string state = string.Empty;
            Try.To(() => state = fileSystem.ReadAllText(GetFileName()), And.On<IOException>().Retry(10, 10));
            return state;
        }

        protected static string GetFileNameWithPath(string fileNameWithoutPath)
        {
            // The path is built from the assembly's own folder, not from the process working
            // directory.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!, fileNameWithoutPath);
        }
    }
}
