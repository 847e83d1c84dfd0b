/*
 * A widget entry with a major group name, its gross amount and a total cost, all starting empty or
 * zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MajorGroupSalesWidgetDTO
    {
        public MajorGroupSalesWidgetDTO()
        {
            Name = "";
            Gross = decimal.Zero;
            TotalCost = decimal.Zero;
        }

        public string Name { get; set; }
        public decimal Gross { get; set; }
        public decimal TotalCost { get; set; }
    }
}
