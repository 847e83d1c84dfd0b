/*
 * Carries the remaining change and the coin and note values, which can only be set by the
 * constructor, and copies them into a CashControlStatusDTO. TotalValues is recomputed on each
 * read: coins 12.50 plus notes 40.00 gives 52.50. ToDTO stores that sum in the DTO.
 */
namespace CALVILIO.POS.Infrastructure.CashControl {
	using CALVILIO.POS.Bus.Reporting.DTOs;

	public class CashControlStatusResult {
		public CashControlStatusResult(decimal remainingChange, decimal coinsValues, decimal notesValues) {
			this.RemainingChange = remainingChange;
			this.CoinsValues = coinsValues;
			this.NotesValues = notesValues;
		}

		public decimal RemainingChange { get; private set; }

		public decimal CoinsValues { get; private set; }

		public decimal NotesValues { get; private set; }

		public decimal TotalValues { get { return this.CoinsValues + this.NotesValues; } }

		public CashControlStatusDTO ToDTO() {
			return new CashControlStatusDTO {
				CoinsValues = this.CoinsValues,
				RemainingChange = this.RemainingChange,
				NotesValues = this.NotesValues,
				TotalValues = this.TotalValues
			};
		}
	}
}
