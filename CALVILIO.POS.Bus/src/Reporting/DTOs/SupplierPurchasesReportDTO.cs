/*
 * Wraps supplier purchase rows with the period and a business name, CIF and fiscal name for the
 * header. The strings start empty and the dates start at DateTime.MinValue.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SupplierPurchasesReportDTO
    {
        public SupplierPurchasesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            BusinessName = "";
            Cif = "";
            FiscalName = "";
            // An array of length zero gives the same empty result as Array.Empty, so Purchases is
            // not null on a new instance.
            Purchases = new SupplierPurchasesDTO[0];
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public string BusinessName { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public SupplierPurchasesDTO[] Purchases { get;set; }
    }
}
