/*
 * Holds a document's gross, tax, surcharge and net amounts, with a per-tax breakdown in Taxes.
 * Every amount starts at zero and Taxes starts as an empty array rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class DocumentTotalDTO
    {
        public DocumentTotalDTO()
        {
            GrossAmount = 0;
            TaxAmount = 0;
            SurchargeAmount = 0;
            NetAmount = 0;
            Taxes = new TaxDTO[0];
        }

        public decimal GrossAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public decimal NetAmount { get; set; }
        public TaxDTO[] Taxes { get; set; }
    }
}
