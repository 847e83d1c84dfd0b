/*
 * Field-less TypeScript-marked request; the attribute is named by its full namespace instead of a
 * using.
 */
namespace CALVILIO.POS.Bus.Common.Messages
{
	[CALVILIO.POS.Common.TypeScriptMessage]
	public class GetTelemetrySettingsRequest : AbstractMessage
	{
		public GetTelemetrySettingsRequest()
		{
		}
	}
}
