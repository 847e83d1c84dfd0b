/*
 * Builds the backup status shown to the client. It loads the server settings to find the backup
 * folder, asks the backup service for the automatic backups in that folder in order, reads the
 * last backup report, and combines both through BackupStateDTOBuilder.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Common
{
	public class GetBackupStateHandler : AutoCommitMessageHandler<GetBackupStateRequest>
	{
		private readonly IBackupState backupState;
		private readonly IBackupService backupService;
		private readonly IObjectPersister<ServerSettings> settingsStore;

		public GetBackupStateHandler(
			IBackupState backupState,
			IBackupService backupService,
			IObjectPersister<ServerSettings> settingsStore
		)
		{
			this.backupState = backupState;
			this.settingsStore = settingsStore;
			this.backupService = backupService;
		}

		protected override AbstractMessage Process(GetBackupStateRequest request)
		{
			var settings = settingsStore.Load();
			IList<BackupInfo> automaticsInOrder = backupService.ListInOrderAutomaticsIn(settings.BackupFolder);
			string report = backupState.GetLastReport();

			// The builder receives the list and the report exactly as returned, so the builder
			// decides how an empty list or a missing report is shown.
			var backupStateDTO = new BackupStateDTOBuilder()
				.TheAutomaticBackupsAre(automaticsInOrder)
				.TheLastResultIs(report)
				.Build();

			return new GetBackupStateResponse
			{
				State = backupStateDTO
			};
		}
	}
}
