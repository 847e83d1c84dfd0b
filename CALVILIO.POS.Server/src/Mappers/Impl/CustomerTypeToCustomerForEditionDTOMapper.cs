using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Mapea tipos de clientes para edición.
    /// </summary>
    public class CustomerTypeToCustomerForEditionDTOMapper : IMapper<CustomerType, CustomerTypeForEditionDTO>
    {
        /// <summary>
        /// Mapea un objeto <see cref="CustomerType"/> en un objeto <see cref="CustomerTypeForEditionDTO"/>.
        /// </summary>
        public CustomerTypeForEditionDTO Map(CustomerType source)
        {
            return new CustomerTypeForEditionDTO{Id = source.Id, Name = source.Name};
        }
    }
}
