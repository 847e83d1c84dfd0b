/*
 * Deletes a named backup. It loads the server settings for the backup folder and builds the path
 * with StartBackupHandler.GetBackupFullFileName, which throws ArgumentException for a name
 * resolving outside that folder. The backup service then deletes that file.
 */
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Backups
{
    public class DeleteBackupHandler : AutoCommitMessageHandler<DeleteBackupRequest>
    {
        private readonly IBackupService service;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public DeleteBackupHandler(IBackupService service,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.service = service;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(DeleteBackupRequest request)
        {
            var settings = this.settingsStore.Load();
            // Sharing the builder with StartBackupHandler keeps the same folder, extension and
            // folder check for create and delete.
            var fullFileName = StartBackupHandler.GetBackupFullFileName(settings.BackupFolder, request.Name, service.FileExtension);

            this.service.Delete(fullFileName);

            return new DeleteBackupResponse();
        }
    }
}
