/*
 * Immutable holder of the collected amount that is passed to the success callback of
 * ApplyTransaction.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
	public class CashControlResult
	{
		private readonly decimal collectedAmount;

		public CashControlResult(decimal collectedAmount)
		{
			this.collectedAmount = collectedAmount;
		}

		public decimal CollectedAmount
		{
			get
			{
				return this.collectedAmount;
			}
		}
	}
}
