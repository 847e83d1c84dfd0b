/*
 * Side note carried in AbstractMessage.OutOfBandMessages: severity, text and blocking flag,
 * defaulting to a non-blocking Info message with empty text.
 */
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Bus.Common.Messages {
	public class OutOfBandMessageDTO {
		public OutOfBandMessageDTO() {
			Severity = OutOfBandMessageSeverity.Info;
			Message = string.Empty;
			IsBlocking = false;
		}
		public OutOfBandMessageSeverity Severity { get; set; }
		public string Message { get; set; }
		public bool IsBlocking { get; set; }
	}
}
