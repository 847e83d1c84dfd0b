/*
 * Formats a CashControlException as one localized message that combines its message, error code
 * and error description.
 */
namespace CALVILIO.POS.Infrastructure.CashControl {
	using CALVILIO.POS.Common.Localization;

	public static class CashKeeperExceptionExtensions {
		public static string ToErrorMessage(this CashControlException ex) {
			return Localize.Text(Res.Msg.MSG_CASHKEEPER_EXCEPTION_FORMAT, ex.Message, ex.ErrorCode, ex.ErrorDescription);
		}
	}
}
