/*
 * Exception for cash-control failures that carries an error code and a description alongside the
 * message.
 */
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
	public class CashControlException : Exception
	{
		public string ErrorCode { get; private set; }

		public string ErrorDescription { get; private set; }

		/// <summary>
		/// A zero code becomes an empty string, so 0 gives "" while 42 gives "42".
		/// </summary>
		public CashControlException(int errorCode, string errorDescription, string message) : this((errorCode != 0) ? errorCode.ToString() : "", errorDescription, message, null)
		{
		}

		/// <summary>
		/// When message is null or empty, the description becomes the base Exception message.
		/// </summary>
		public CashControlException(string errorCode, string errorDescription, string message = "", Exception innerException = null) : base(string.IsNullOrEmpty(message) ? errorDescription : message, innerException)
		{
			this.ErrorCode = errorCode;
			this.ErrorDescription = errorDescription;
		}

		public override string ToString()
		{
			// Prefixes the standard exception text with the localized summary from ToErrorMessage,
			// in brackets.
			return string.Format("[{0}]\r\n{1}", this.ToErrorMessage(), base.ToString());
		}
	}
}
