/*
 * Field-less request; only the inherited sender and out-of-band fields travel.
 */
namespace CALVILIO.POS.Bus.Common.Messages {
	public class GetBackupStateRequest : AbstractMessage {
		public GetBackupStateRequest() {}
	}
}
