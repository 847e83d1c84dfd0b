/*
 * Turns a Supplier entity into a SupplierDetailsDTO by copying its fields directly and passing its
 * Address through the injected address mapper. It needs no repository, because HidePrices and the
 * other flags are read straight from the entity.
 */
using System.Web;


using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SupplierToSupplierDetailsDTOMapper : IMapper<Supplier, SupplierDetailsDTO>
    {
        private readonly IMapper<Address, AddressDTO> mapper;

        public SupplierToSupplierDetailsDTOMapper(IMapper<Address, AddressDTO> mapper)
        {
            this.mapper = mapper;
        }

        public SupplierDetailsDTO Map(Supplier source)
        {
            // Fills the same DTO type as the SupplierDetails mapper, plus Notes, BusinessName and
            // ShowSupplierProductsInPurchaseDocumentOnly, which that mapper leaves at their
            // defaults.
            return new SupplierDetailsDTO
                       {
                           FiscalName = source.FiscalName,
                           Id = source.Id,
                           ApplySurcharge = source.ApplySurcharge,
                           Cif = source.Cif,
                           Address = mapper.Map(source.Address),
                           Notes = source.Notes,
                           ShowSupplierProductsInPurchaseDocumentOnly = source.ShowSupplierProductsInPurchaseDocumentOnly,
                           BusinessName = source.BusinessName,
                           HidePrices = source.HidePrices
                       };
        }
    }
}
