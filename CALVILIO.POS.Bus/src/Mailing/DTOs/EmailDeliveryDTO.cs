/*
 * Records one email delivery: recipient fiscal name and address, optional send date, error text
 * and result, starting with no send date and a result of Pending.
 */
using CALVILIO.POS.Common.Mailing;

namespace CALVILIO.POS.Bus.Mailing.DTOs;

public class EmailDeliveryDTO
{
	public EmailDeliveryDTO()
	{
		CustomerFiscalName = "";
		CustomerEmail = "";
		SendDate = null;
		ErrorMessage = "";
		Result = EmailDeliveryResult.Pending;
	}

	public string CustomerFiscalName { get; set; }

	public string CustomerEmail { get; set; }

	public DateTime? SendDate { get; set; }

	public string ErrorMessage { get; set; }

	public EmailDeliveryResult Result { get; set; }
}
