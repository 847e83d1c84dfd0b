/*
 * Field-less request message, not marked for TypeScript generation.
 */
namespace CALVILIO.POS.Bus.Common.Messages {
	public class GetServerStateRequest : AbstractMessage {
		public GetServerStateRequest() { }
	}
}
