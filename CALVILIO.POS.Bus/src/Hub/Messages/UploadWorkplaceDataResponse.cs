/*
 * Empty reply, not TypeScript-marked, with no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class UploadWorkplaceDataResponse : AbstractMessage {
		public UploadWorkplaceDataResponse() { }
	}
}
