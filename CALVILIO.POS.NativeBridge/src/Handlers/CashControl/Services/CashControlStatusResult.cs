/*
 * Immutable snapshot of remaining change and of coin and note values, passed to the CloseDay
 * success callback.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
	public class CashControlStatusResult
	{
		public CashControlStatusResult(decimal remainingChange, decimal coinsValues, decimal notesValues)
		{
			this.RemainingChange = remainingChange;
			this.CoinsValues = coinsValues;
			this.NotesValues = notesValues;
		}

		public decimal RemainingChange { get; }

		public decimal CoinsValues { get; }

		public decimal NotesValues { get; }

		/// <summary>
		/// Sum of coins and notes only, without RemainingChange; for example, coins 10 and notes 50
		/// give 60.
		/// </summary>
		public decimal TotalValues
		{
			get
			{
				return this.CoinsValues + this.NotesValues;
			}
		}
	}
}
