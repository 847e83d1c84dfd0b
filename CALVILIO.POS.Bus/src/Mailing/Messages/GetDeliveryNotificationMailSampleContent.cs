using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Drawing;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Mailing.Messages;

[TypeScriptMessage]
public class GetDeliveryNotificationMailSampleContentRequest : AbstractMessage
{
	public GetDeliveryNotificationMailSampleContentRequest()
	{
		// default gives the enum's zero value, whichever member that is.
		OrderType = default;
		MailHeader = string.Empty;
		MailFooter = string.Empty;
		// The three-argument FromArgb makes an opaque colour: alpha 255, red 52, green 152, blue
		// 219.
		AccentColor = Color.FromArgb(52, 152, 219);
	}

	/// <summary>
	/// Gets or sets the value of MailHeader.
	/// </summary>
	public string MailHeader { get; set; }

	/// <summary>
	/// Gets or sets the value of MailFooter.
	/// </summary>
	public string MailFooter { get; set; }

	/// <summary>
	/// Gets or sets the value of AccentColor.
	/// </summary>
	public Color AccentColor { get; set; }

	/// <summary>
	/// Gets or sets the value of OrderType.
	/// </summary>
	public SalesOrderType OrderType { get; set; }
}

[TypeScriptMessage]
public class GetDeliveryNotificationMailSampleContentResponse : AbstractMessage
{
	public GetDeliveryNotificationMailSampleContentResponse()
	{
		// Empty rather than null when no content has been set.
		MailContent = string.Empty;
	}

	/// <summary>
	/// Gets or sets the value of MailContent.
	/// </summary>
	public string MailContent { get; set; }
}
