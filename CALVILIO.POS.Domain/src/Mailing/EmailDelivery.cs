/*
 * Records what happened when one email was sent to one customer. A delivery starts Pending. Then
 * one of SendOk, SendFailure or Cancel moves it to OK or Error and stamps SendDate with the
 * current time truncated to seconds. Each of these requires Pending, so a second outcome fails the
 * check. A cancellation also ends as Error and differs from a failure only by its localized
 * message.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Mailing;
using System.Linq;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Mailing {
	public class EmailDelivery {
		#region constructors
		/// <summary>
		/// SendDate stays null until an outcome is recorded.
		/// </summary>
		private EmailDelivery() {
			ErrorMessage = string.Empty;
			Result = EmailDeliveryResult.Pending;
			SendDate = null;
		}

		public EmailDelivery(int customerId, string customerFiscalName, string customerEmail)
			: this() {
			CustomerId = customerId;
			CustomerFiscalName = customerFiscalName;
			CustomerEmail = customerEmail;
		}
		#endregion

		#region properties
		public int CustomerId { get; private set; }
		public string CustomerFiscalName { get; private set; }
		public string CustomerEmail { get; private set; }
		public DateTime? SendDate { get; internal set; }
		public string ErrorMessage { get; internal set; }
		public EmailDeliveryResult Result { get; internal set; }
		#endregion

		#region declarations
		public void SendOk() {
			Check.Require(Result == EmailDeliveryResult.Pending, "La entrega no está pendiente");

			Result = EmailDeliveryResult.OK;
			SendDate = SystemTime.NowTruncToSeconds();
		}

		public void SendFailure(System.Exception ex) {
			Check.Require(Result == EmailDeliveryResult.Pending, "La entrega no está pendiente");

			Result = EmailDeliveryResult.Error;
			ErrorMessage = GetMessage(ex);
			SendDate = SystemTime.NowTruncToSeconds();
		}

		public void Cancel() {
			Check.Require(Result == EmailDeliveryResult.Pending, "La entrega no está pendiente");

			Result = EmailDeliveryResult.Error;
			ErrorMessage = Localize.Text(Res.Msg.MSG_EMAILING_CANCELLED);
			SendDate = SystemTime.NowTruncToSeconds();
		}

		/// <summary>
		/// Walks the InnerException chain from the outermost exception inward and joins the
		/// messages with CRLF. The result is cut to 255 characters. For example, "Send failed"
		/// wrapping "Timeout" gives "Send failed\r\nTimeout". The loop reads Message before testing
		/// for null, so ex must not be null.
		/// </summary>
		private static string GetMessage(Exception ex) {
			List<string> messages = new List<string>();
			Exception e = ex;
			do
			{
				messages.Add(e.Message);
				e = e.InnerException;
			} while (e != null);

			var result = string.Join("\r\n", messages.ToArray());

			return result.Length <= 255 ? result : result.Substring(0, 255);
		}
		#endregion
	}
}
