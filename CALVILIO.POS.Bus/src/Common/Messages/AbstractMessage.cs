/*
 * Base of all bus messages, giving each a default SenderDTO and an empty out-of-band array.
 */
using CALVILIO.POS.Bus.Common.DTOs;
namespace CALVILIO.POS.Bus.Common.Messages {
	public abstract class AbstractMessage {
		protected AbstractMessage() {
			Sender = new SenderDTO();
			OutOfBandMessages = [];
		}
		public SenderDTO Sender { get; set; }
		public OutOfBandMessageDTO[] OutOfBandMessages { get; set; }
		/// <summary>
		/// Hard cast through object: throws InvalidCastException if this instance is not a T.
		/// </summary>
		public T As<T>() where T : AbstractMessage {
			return (T)((object)this);
		}
	}
}
