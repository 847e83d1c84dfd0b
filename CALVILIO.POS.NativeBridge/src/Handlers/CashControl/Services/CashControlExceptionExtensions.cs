/*
 * Formats a CashControlException into a localized message by passing its code, description and
 * message, in that order, to the MSG_CASHKEEPER_EXCEPTION_FORMAT resource.
 */
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
	public static class CashControlExceptionExtensions
	{
		public static string ToErrorMessage(this CashControlException ex)
		{
			return CALVILIO.POS.Common.Localization.Localize.Text(Msg.MSG_CASHKEEPER_EXCEPTION_FORMAT, new object[]
			{
				ex.ErrorCode,
				ex.ErrorDescription,
				ex.Message
			});
		}
	}
}
