/*
 * Stores a pending-upgrade notice as a text file under the application folder. Notify writes the
 * version on the first line and the change log after it, GetPendingUpgrade parses that layout back
 * into a PendingUpgrade, and Clear deletes the file. Writes, reads and deletes go through a
 * wrapper that retries on IOException, so a file briefly held by another process does not fail the
 * call at once.
 */
using System;
using System.IO;
using CALVILIO.Common.ExceptionHandling;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Update.Impl
{
    public class UpgradeAvailableNotifier : IUpgradeAvailableNotifier
    {
        private readonly IFileSystem fileSystem;
        private readonly ISystemEnvironment systemEnvironment;

        public UpgradeAvailableNotifier(IFileSystem fileSystem, ISystemEnvironment systemEnvironment)
        {
            this.fileSystem = fileSystem;
            this.systemEnvironment = systemEnvironment;
        }

        protected internal static void SafeIOOperation(Action ioOperation)
        {
            Try.To(ioOperation, And.On<IOException>().Retry(10, 10));
        }

        public void Clear()
        {
            SafeIOOperation(() =>
            {
                fileSystem.DeleteFile(GetNotificationFile());
            });
        }

        public void Notify(string version, string changeLog)
        {
            SafeIOOperation(() =>
            {
                fileSystem.WriteAllText(GetNotificationFile(), $"{version}\r\n{changeLog}");
            });
        }

        public PendingUpgrade GetPendingUpgrade()
        {
            var content = string.Empty;
            // A missing file means no upgrade is pending and returns null. This existence check
            // itself is not retried.
            if (!fileSystem.ExistsFile(GetNotificationFile()))
            {
                return null;
            }

            SafeIOOperation(() =>
            {
                content = fileSystem.ReadAllText(GetNotificationFile());
            });

            // An existing but empty file counts as a broken notice, not as "no upgrade", so it
            // throws instead of returning null.
            if (string.IsNullOrEmpty(content))
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_PENDING_UPDATE_FILE_HAS_INVALID_FORMAT));
            }

            using (var stringReader = new StringReader(content))
            {
                // For content "2.1\r\nFixes", version becomes "2.1" and the change log "Fixes". A
                // file with no line break gives an empty change log.
                var version = stringReader.ReadLine();
                var changeLogContent = stringReader.ReadToEnd();

                return new PendingUpgrade(version, changeLogContent);
            }
        }

        public virtual string GetNotificationFile()
        {
            return Path.Combine(systemEnvironment.ApplicationLocation, @"shared\updates\update.pending");
        }
    }
}
