using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Mapea tipos de clientes para listas.
    /// </summary>
    public class CustomerTypeToCustomerInListDTOMapper : IMapper<CustomerType, CustomerTypeInListDTO>
    {
        /// <summary>
        /// Mapea un objeto <see cref="CustomerType"/> en un objeto <see cref="CustomerTypeInListDTO"/>.
        /// </summary>
        public CustomerTypeInListDTO Map(CustomerType source)
        {
            return new CustomerTypeInListDTO{Id = source.Id, Name = source.Name};
        }
    }
}
