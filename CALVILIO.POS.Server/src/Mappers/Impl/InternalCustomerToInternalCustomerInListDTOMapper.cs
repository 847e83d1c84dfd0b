/*
 * Flattens an internal customer into a list row holding its Id, the customer's fiscal name and the
 * warehouse name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InternalCustomerToInternalCustomerInListDTOMapper : IMapper<InternalCustomer, InternalCustomerInListDTO>
    {
        /// <summary>
        /// Reads through Customer and CustomerWarehouse, so both must be loaded on the source.
        /// </summary>
        public InternalCustomerInListDTO Map(InternalCustomer source)
        {
            return new InternalCustomerInListDTO
            {
                Id = source.Id,
                CustomerFiscalName = source.Customer.FiscalName,
                WarehouseName = source.CustomerWarehouse.Name
            };
        }
    }
}
