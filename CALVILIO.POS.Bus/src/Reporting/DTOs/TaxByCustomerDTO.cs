/*
 * Holds a tax line for one customer and one document type: customer id, CIF and fiscal name, the
 * tax and surcharge rates, and the gross, tax, surcharge and net amounts.
 */
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TaxByCustomerDTO
    {
        public TaxByCustomerDTO()
        {
            CustomerId = 0;
            CustomerCif = string.Empty;
            CustomerFiscalName = string.Empty;
            // A row whose type is never set counts as a basic invoice.
            DocumentType = DocumentType.BasicInvoice;    

            // The amounts are stored as given; nothing here derives Tax, Surcharge or Net from
            // Gross and the rates, so a change to one must be matched by the caller.
            TaxRate = 0m;
            SurchargeRate = 0m;
            Gross = 0m;
            Tax = 0m;
            Surcharge = 0m;
            Net = 0m;
        }

        public int CustomerId { get; set; }
        public string CustomerCif { get; set; }
        public string CustomerFiscalName { get; set; }
        public DocumentType DocumentType { get; set; }

        public decimal TaxRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal Gross { get; set; }
        public decimal Tax { get; set; }
        public decimal Surcharge { get; set; }
        public decimal Net { get; set; }
    }
}
