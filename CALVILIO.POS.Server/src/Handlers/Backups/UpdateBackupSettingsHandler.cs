/*
 * Saves the three backup fields from the request into the server settings. It loads the whole
 * settings object, changes only those fields and saves it back, so every other setting keeps its
 * stored value.
 */
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Backups
{
    public class UpdateBackupSettingsHandler : AutoCommitMessageHandler<UpdateBackupSettingsRequest>
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public UpdateBackupSettingsHandler(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(UpdateBackupSettingsRequest request)
        {
            // Loading first, rather than saving a new ServerSettings, is what keeps the other
            // settings from being reset.
            var settings = this.settingsStore.Load();

            settings.AutoCreateBackup = request.Settings.AutoCreateBackup;
            settings.MaxRollBackupsNumber = request.Settings.MaxRollBackupsNumber;
            settings.BackupFixedHoursAsString = request.Settings.FixedHoursAsString;

            this.settingsStore.Save(settings);

            return new UpdateBackupSettingsResponse();
        }
    }
}
