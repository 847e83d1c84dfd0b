/*
 * Lists the backups in the configured folder as BackupInfoDTOs with date, name and size. It also
 * tells the client whether a backup operation is running, so the client can tell when the list may
 * be incomplete.
 */
using System.Linq;
using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Backups
{
    public class GetAvailableBackupsHandler : AutoCommitMessageHandler<GetAvailableBackupsRequest>
    {
        private readonly IBackupService service;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetAvailableBackupsHandler(IBackupService service, IObjectPersister<ServerSettings> settingsStore)
        {
            this.service = service;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(GetAvailableBackupsRequest request)
        {
            var settings = this.settingsStore.Load();

            // Settings are loaded per request, so a folder change saved by
            // UpdateBackupSettingsHandler applies on the next call. ToArray enumerates the folder
            // here, inside the handler.
            var backups = this.service.GetAvailableBackupsIn(settings.BackupFolder).Select(x => new BackupInfoDTO()
            {
                Date = x.Date,
                Name = x.Name,
                Size = x.Size
            }).ToArray();

            // The in-progress flag is read after the listing, so the two can describe slightly
            // different moments.
            return new GetAvailableBackupsResponse()
            {
                Backups = backups,
                BackupOperationInProgress = service.IsBackupOperationInProgress
            };
        }
    }
}
