/*
 * Request naming one workplace by id, 0 by default, and a reply listing UserWidgetDTO entries from
 * the reporting DTOs, starting as an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Hub.Messages;

[TypeScriptMessage]
public class GetUsersWidgetRequest : AbstractMessage
{
	public GetUsersWidgetRequest()
	{
		WorkplaceId = 0;
	}
	public int WorkplaceId { get; set; }
}

[TypeScriptMessage]
public class GetUsersWidgetResponse : AbstractMessage
{
	public GetUsersWidgetResponse()
	{
		Users = new UserWidgetDTO[0];
	}
	public UserWidgetDTO[] Users { get; set; }
}
