/*
 * Payment request with ticket, POS, user, date, payment method and four decimal amounts, all zero
 * or empty by default, plus a Json format and a KeepOpen flag that starts false.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ProcessPaymentRequest : Common.Messages.AbstractMessage
{
	public ProcessPaymentRequest()
	{
		TicketGlobalId = string.Empty;
		PosId = 0;
		UserId = 0;
		Date = DateTime.MinValue;
		PaymentMethodId = 0;
		// Each of the four amounts is a decimal the constructor sets to 0 on its own.
		Amount = 0;
		PaidAmount = 0;
		ChangeAmount = 0;
		TipAmount = 0;
		ExtraInformation = string.Empty;
		Format = SerializationFormat.Json;
		KeepOpen = false;
	}

	public string TicketGlobalId { get; set; }
	public int PosId { get; set; }
	public int UserId { get; set; }
	public DateTime Date { get; set; }
	public int PaymentMethodId { get; set; }
	public decimal Amount { get; set; }
	public decimal PaidAmount { get; set; }
	public decimal ChangeAmount { get; set; }
	public decimal TipAmount { get; set; }
	public string ExtraInformation { get; set; }
	public SerializationFormat Format { get; set; }
	public bool KeepOpen { get; set; }
}
