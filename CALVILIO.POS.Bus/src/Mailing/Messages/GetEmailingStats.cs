using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

/// <summary>
/// Asks for one emailing's statistics; a new request carries EmailingId 0 until it is set.
/// </summary>
[TypeScriptMessage]
public class GetEmailingStatsRequest : AbstractMessage
{
	public GetEmailingStatsRequest()
	{
		EmailingId = 0;
	}

	/// <summary>
	/// Gets or sets the value of EmailingId.
	/// </summary>
	public int EmailingId { get; set; }
}

[TypeScriptMessage]
public class GetEmailingStatsResponse : AbstractMessage
{
	public GetEmailingStatsResponse()
	{
		// Preset, so a freshly built response always has a Stats object.
		Stats = new EmailingStatsDTO();
	}

	/// <summary>
	/// Gets or sets the value of Stats.
	/// </summary>
	public EmailingStatsDTO Stats { get; set; }
}
