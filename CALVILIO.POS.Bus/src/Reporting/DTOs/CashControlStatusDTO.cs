/*
 * Four decimal amounts for a cash control status: remaining change, coin values, note values and
 * total values. All start at zero, and each is set independently.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CashControlStatusDTO
    {
        public CashControlStatusDTO()
        {
            this.RemainingChange = 0;
            this.CoinsValues = 0;
            this.NotesValues = 0;
            this.TotalValues = 0;
        }

        public decimal RemainingChange { get; set; }

        public decimal CoinsValues { get; set; }

        public decimal NotesValues { get; set; }

        public decimal TotalValues { get; set; }
    }
}
