/*
 * A request marked IHubClientToHubMessage carrying a data id, error message and connection token,
 * each an empty string by default, answered by an empty reply.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Hub.Messages;

public class NotifyDownloadWorkplaceDataFailureRequest : AbstractMessage, IHubClientToHubMessage
{
	public NotifyDownloadWorkplaceDataFailureRequest()
	{
		DataId = "";
		ErrorMessage = "";
		ConnectionToken = "";
	}

	public string DataId { get; set; }
	public string ErrorMessage { get; set; }
	public string ConnectionToken { get; set; }
}

public class NotifyDownloadWorkplaceDataFailureResponse : AbstractMessage
{
}
