/*
 * Holds a BackupStateDTO, created by the constructor, so State starts non-null.
 */
using CALVILIO.POS.Bus.Common.DTOs;
namespace CALVILIO.POS.Bus.Common.Messages {
	public class GetBackupStateResponse : AbstractMessage {
		public GetBackupStateResponse() {
			State = new BackupStateDTO();
		}
		public BackupStateDTO State { get; set; }
	}
}
