/*
 * Checks the backup part of ServerSettings and collects problems as per-property messages in a
 * Notification rather than throwing. The checks apply only when automatic backups are turned on.
 */
using CALVILIO.Common.System;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class BackupSettingsValidator : IBackupSettingsValidator
    {
        private readonly IFileSystem fileSystem;

        public BackupSettingsValidator(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public Notification Validate(ServerSettings entity)
        {
            var notification = new Notification();

            // With automatic backups off, an empty notification is returned and the folder and
            // count are not checked.
            if (!entity.AutoCreateBackup)
            {
                return notification;
            }

            // The two checks are independent, so a missing folder and a count of 0 are both
            // reported together.
            if (!fileSystem.ExistsFolder(entity.BackupFolder))
            {
                notification.AddMessage(nameof(entity.BackupFolder), Res.Msg.MSG_PATH_NOT_FOUND.Localize(entity.BackupFolder));
            }
            
            if (entity.MaxRollBackupsNumber < 1)
            {
                notification.AddMessage(nameof(entity.MaxRollBackupsNumber), Res.Msg.MSG_AT_LEAST_ONE_BACKUP_MUST_BE_KEPT.Localize());
            }

            return notification;
        }
    }
}
