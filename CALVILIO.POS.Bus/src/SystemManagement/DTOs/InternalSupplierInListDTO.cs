/*
 * List row for an internal supplier. The names of its workplace, supplier, POS and user are stored
 * as strings, while the sale location is a full DefaultLocationDTO object that starts as a new
 * empty instance.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InternalSupplierInListDTO : IWithIdentity
    {
        public InternalSupplierInListDTO()
        {
            Id = 0;
            WorkplaceName = string.Empty;
            SupplierFiscalName = string.Empty;
            PosName = string.Empty;
            UserName = string.Empty;
            SaleLocation = new DefaultLocationDTO();
        }

        public int Id { get; set; }

        public string WorkplaceName { get; set; }

        public string SupplierFiscalName { get; set; }

        public string PosName { get; set; }

        public string UserName { get; set; }

        public DefaultLocationDTO SaleLocation { get; set; }
    }
}
