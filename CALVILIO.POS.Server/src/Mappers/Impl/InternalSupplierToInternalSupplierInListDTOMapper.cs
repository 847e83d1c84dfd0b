/*
 * Flattens an internal supplier into a list row. It copies the names of its POS, user and
 * workplace and the fiscal name of its supplier, and converts the default location through the
 * injected location mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InternalSupplierToInternalSupplierInListDTOMapper : IMapper<InternalSupplier, InternalSupplierInListDTO>
    {
        /// <summary>
        /// Used for the one Location property, which keeps its structure in the row instead of
        /// being reduced to a name.
        /// </summary>
        private readonly IMapper<DefaultLocation, DefaultLocationDTO> locationMapper;

        public InternalSupplierToInternalSupplierInListDTOMapper(IMapper<DefaultLocation, DefaultLocationDTO> locationMapper)
        {
            this.locationMapper = locationMapper;
        }

        /// <summary>
        /// Reads Name directly from Pos, User and Workplace, and FiscalName from Supplier. Unlike
        /// the edit mapper, it has no PosBase.Null check.
        /// </summary>
        public InternalSupplierInListDTO Map(InternalSupplier source)
        {
            return new InternalSupplierInListDTO
            {
                Id = source.Id,
                PosName = source.Pos.Name,
                UserName = source.User.Name,
                SaleLocation = locationMapper.Map(source.Location),
                SupplierFiscalName = source.Supplier.FiscalName,
                WorkplaceName = source.Workplace.Name
            };
        }
    }
}
