/*
 * Empty reply; the base class is named by qualified namespace instead of a using.
 */
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class NotifyDownloadWorkplaceDataSuccessResponse : Common.Messages.AbstractMessage {
		public NotifyDownloadWorkplaceDataSuccessResponse() {}
	}
}
