/*
 * Field-less TypeScript-marked request; only the inherited base fields travel.
 */
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Common.Messages {
	[TypeScriptMessage]
	public class GetDeviceConfigurationRequest : AbstractMessage {
		public GetDeviceConfigurationRequest() {}
	}
}
