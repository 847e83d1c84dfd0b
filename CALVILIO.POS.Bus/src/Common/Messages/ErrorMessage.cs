/*
 * Abstract base for error messages; adds nothing beyond AbstractMessage.
 */
namespace CALVILIO.POS.Bus.Common.Messages {
	public abstract class ErrorMessage : AbstractMessage {
		protected ErrorMessage(){}
	}
}
