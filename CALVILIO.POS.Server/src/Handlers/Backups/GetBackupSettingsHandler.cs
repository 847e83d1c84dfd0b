/*
 * Reads the persisted server settings and copies the three backup fields into a BackupSettingsDTO.
 * UpdateBackupSettingsHandler writes back the same three fields.
 */
using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Backups
{
    public class GetBackupSettingsHandler : AutoCommitMessageHandler<GetBackupSettingsRequest>
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetBackupSettingsHandler(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(GetBackupSettingsRequest request)
        {
            // Loading on every request means a save made by the update handler is seen on the next
            // call. FixedHoursAsString is passed on as text, unparsed.
            var settings = this.settingsStore.Load();
            return new GetBackupSettingsResponse
            {
                Settings = new BackupSettingsDTO()
                {
                    AutoCreateBackup = settings.AutoCreateBackup,
                    MaxRollBackupsNumber = settings.MaxRollBackupsNumber,
                    FixedHoursAsString = settings.BackupFixedHoursAsString,
                }
            };
        }
    }
}
