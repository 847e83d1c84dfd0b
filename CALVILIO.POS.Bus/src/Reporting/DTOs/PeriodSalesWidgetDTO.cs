/*
 * Holds two arrays of nullable decimals, Current and Previous, each starting empty; any entry may
 * be null.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PeriodSalesWidgetDTO
    {
        public PeriodSalesWidgetDTO()
        {
            Previous = new decimal?[0];
            Current = new decimal?[0];
        }

        public decimal?[] Previous { get; set; }
        public decimal?[] Current { get; set; }
    }
}
