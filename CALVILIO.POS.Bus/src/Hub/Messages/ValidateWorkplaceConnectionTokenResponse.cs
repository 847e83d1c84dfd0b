/*
 * Wraps a ConnectionTokenValidationResultDTO created in the constructor, so Result starts non-null
 * and reads as invalid.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
namespace CALVILIO.POS.Bus.Hub.Messages {
	public class ValidateWorkplaceConnectionTokenResponse : AbstractMessage {
		public ValidateWorkplaceConnectionTokenResponse() {
			Result = new ConnectionTokenValidationResultDTO();
		}
		public ConnectionTokenValidationResultDTO Result { get; set; }
	}
}
