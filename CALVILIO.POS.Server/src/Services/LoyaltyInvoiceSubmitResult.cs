/*
 * Carries printer text from a loyalty invoice submission; it starts empty, not null.
 */
namespace CALVILIO.POS.Server.Services
{
	public class LoyaltyInvoiceSubmitResult
	{
		public LoyaltyInvoiceSubmitResult()
		{
			PrinterText = string.Empty;
		}

		public string PrinterText { get; set; }
	}
}
