/*
 * Builds a SupplierDetailsDTO from a SupplierDetails value by copying its identity, fiscal and
 * surcharge fields and converting its address through the injected address mapper. It also looks
 * up the stored Supplier with the same Id, and HidePrices is the only field taken from that entity
 * rather than from the source.
 */
using System.Web;


using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SupplierDetailsToSupplierDetailsDTOMapper : IMapper<SupplierDetails, SupplierDetailsDTO>
    {
        private readonly IMapper<Address, AddressDTO> mapper;
        private readonly ISupplierRepository supplierRepository;

        public SupplierDetailsToSupplierDetailsDTOMapper(IMapper<Address, AddressDTO> mapper, ISupplierRepository supplierRepository)
        {
            this.mapper = mapper;
            this.supplierRepository = supplierRepository;
        }

        public SupplierDetailsDTO Map(SupplierDetails source)
        {
            // If no supplier is found for this Id, the null-conditional below sets HidePrices to
            // false instead of failing.
            var supplier = supplierRepository.FindById(source.Id);

            return new SupplierDetailsDTO
                       {
                           Id = source.Id,
                           Cif = source.Cif,
                           FiscalName = source.FiscalName,
                           Address = mapper.Map(source.Address),
                           ApplySurcharge = source.ApplySurcharge,
                           HidePrices = supplier?.HidePrices ?? false
                       };
        }
    }
}
