/*
 * Summary of an internal order: series and number, supplier, workplace and warehouse names,
 * customer identity and document number, and the total. The parameterless constructor gives zeros
 * and empty strings, and the other constructor takes every value positionally.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InternalOrderDTO : IWithIdentity
    {
        public InternalOrderDTO()
        {
            Id = 0;
            Serie = string.Empty;
            Number = 0;
            SupplierId = 0;
            SupplierName = string.Empty;
            WorkplaceName = string.Empty;
            WarehouseName = string.Empty;
            CustomerId = 0;
            CustomerFiscalName = string.Empty;
            CustomerDocumentNumber = string.Empty;
            Total = decimal.Zero;
        }

        /// <summary>
        /// Assigns the arguments unchanged with no checks, so a null string argument stays null and
        /// a negative total is kept. The three name strings after supplierId share one type, so
        /// swapping them compiles without error.
        /// </summary>
        public InternalOrderDTO(int id, string serie, int number, int supplierId, string supplierName, string workplaceName, string warehouseName, int customerId, string customerFiscalName, string customerDocumentNumber, decimal total)
        {
            Id = id;
            Serie = serie;
            Number = number;
            SupplierId = supplierId;
            SupplierName = supplierName;
            WorkplaceName = workplaceName;
            WarehouseName = warehouseName;
            CustomerId = customerId;
            CustomerFiscalName = customerFiscalName;
            CustomerDocumentNumber = customerDocumentNumber;
            Total = total;
        }

        public int Id { get; set; }

        public string Serie { get; set; }

        public int Number { get; set; }

        public int SupplierId { get; set; }

        public string SupplierName { get; set; }

        public string WorkplaceName { get; set; }

        public string WarehouseName { get; set; }

        public int CustomerId { get; set; }

        public string CustomerFiscalName { get; set; }

        public string CustomerDocumentNumber { get; set; }

        public decimal Total { get; set; }
    }
}
