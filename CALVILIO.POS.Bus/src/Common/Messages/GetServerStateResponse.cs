/*
 * Holds a ServerStateDTO, created by the constructor so State starts non-null.
 */
using CALVILIO.POS.Bus.Common.DTOs;
namespace CALVILIO.POS.Bus.Common.Messages {
	public class GetServerStateResponse : AbstractMessage {
		public GetServerStateResponse() {
			State = new ServerStateDTO();
		}
		public ServerStateDTO State { get; set; }
	}
}
