/*
 * A request implementing IHubClientToHubMessage and a reply holding a HubDataDTO; both
 * constructors set every property, so a fresh instance has no null strings or data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.Bus.Hub.Messages;

public class DownloadWorkplaceDataRequest : AbstractMessage, IHubClientToHubMessage
{
	public DownloadWorkplaceDataRequest()
	{
		ConnectionToken = "";
		ClientVersion = "";
		LastDownloadedNotification = 0L;
		// Unknown is the default license type until the sender sets one.
		LicenseType = WorkplaceLicenseType.Unknown;
	}

	public string ConnectionToken { get; set; }
	public WorkplaceLicenseType LicenseType { get; set; }
	public string ClientVersion { get; set; }
	public long LastDownloadedNotification { get; set; }
}

public class DownloadWorkplaceDataResponse : AbstractMessage
{
	public DownloadWorkplaceDataResponse()
	{
		Data = new HubDataDTO();
	}

	public HubDataDTO Data { get; set; }
}
