/*
 * Turns a ticket's net amount and each configured tip rate into one suggested tip entry, with the
 * rate given as a fraction. For example, a net amount of 40 at rate 0.15 gives TipAmount 6,
 * TotalAmountWithTip 46 and TipPercentage 15.
 */
using System.Linq;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Printing.Data
{
	public class SuggestedTipPrintData
	{
		readonly decimal tipRate;
		readonly decimal totalAmount;

		public static SuggestedTipPrintData[] Create(Ticket ticket, SuggestedTipsSettings settings)
		{
			return settings.NonZeroTipRates.Select(rate => new SuggestedTipPrintData(rate, ticket.Amount.Net)).ToArray();
		}

		public SuggestedTipPrintData(decimal tipRate, decimal totalAmount)
		{
			this.tipRate = tipRate;
			this.totalAmount = totalAmount;
		}

		/// <summary>
		/// Total amount of money of the suggested tip.
		/// </summary>
		public decimal TipAmount { get { return totalAmount * tipRate; } }

		public decimal TotalAmountWithTip { get { return totalAmount + TipAmount; } }

		/// <summary>
		/// Tip percentage in between 0 and 100.
		/// </summary>
		public decimal TipPercentage { get { return tipRate * 100; } }
	}
}
