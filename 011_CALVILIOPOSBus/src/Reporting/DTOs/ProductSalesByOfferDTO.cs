namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// One row of the product sales by offer report, filled from the report's named query and
    /// passed to the report as it comes.
    /// </summary>
    public class ProductSalesByOfferDTO
    {
    }
}
