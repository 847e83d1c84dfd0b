namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// One row of the product sales by customer report, filled from the report's named query; the
    /// search text is matched against the customer's CIF and fiscal name.
    /// </summary>
    public class ProductSalesByCustomerDTO
    {
        public ProductSalesByCustomerDTO()
        {
            CustomerCif = string.Empty;
            CustomerFiscalName = string.Empty;
        }

        public string CustomerCif { get; set; }
        public string CustomerFiscalName { get; set; }
    }
}
