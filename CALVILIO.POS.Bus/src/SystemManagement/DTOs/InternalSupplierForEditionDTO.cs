/*
 * Edit form for an internal supplier: one selected workplace, supplier, POS, user, price list and
 * default location, each beside an array of the choices. The constructor fills all six selections
 * with new empty objects and all six arrays with empty collections, so none of them is null on a
 * new instance.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InternalSupplierForEditionDTO : IWithIdentity
    {
        /// <summary>
        /// The collection expressions ([]) create empty arrays of each property's element type.
        /// </summary>
        public InternalSupplierForEditionDTO()
        {
            Id = 0;
            Workplace = new WorkplaceInListDTO();
            ExistingWorkplaces = [];
            Supplier = new SupplierInListDTO();
            ExistingSuppliers = [];
            Pos = new PosInListDTO();
            ExistingPos = [];
            User = new UserInListDTO();
            ExistingUsers = [];
            PriceList = new PriceListInListDTO();
            ExistingPriceLists = [];
            Location = new DefaultLocationDTO();
            ExistingLocations = [];
        }

        public int Id { get; set; }

        public WorkplaceInListDTO Workplace { get; set; }

        public WorkplaceInListDTO[] ExistingWorkplaces { get; set; }

        public SupplierInListDTO Supplier { get; set; }

        public SupplierInListDTO[] ExistingSuppliers { get; set; }

        public PosInListDTO Pos { get; set; }

        public PosInListDTO[] ExistingPos { get; set; }

        public UserInListDTO User { get; set; }

        public UserInListDTO[] ExistingUsers { get; set; }

        public PriceListInListDTO PriceList { get; set; }

        public PriceListInListDTO[] ExistingPriceLists { get; set; }

        public DefaultLocationDTO Location { get; set; }

        public DefaultLocationDTO[] ExistingLocations { get; set; }
    }
}
