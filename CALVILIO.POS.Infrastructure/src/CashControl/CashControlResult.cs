/*
 * Immutable wrapper around one collected amount, which is fixed at construction.
 */
namespace CALVILIO.POS.Infrastructure.CashControl {
	public class CashControlResult {
		private readonly decimal collectedAmount;
		public CashControlResult(decimal collectedAmount) {
			this.collectedAmount = collectedAmount;
		}
		public decimal CollectedAmount { get { return this.collectedAmount; } }
	}
}
