/*
 * Copies the three fields a mailing needs from a customer (its id, email and fiscal name) into a
 * customer-for-emailing DTO, with no lookups or other processing.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerToCustomerForEmailingDTOMapper : IMapper<Customer, CustomerForEmailingDTO>
    {
        public CustomerForEmailingDTO Map(Customer source)
        {
            return new CustomerForEmailingDTO
            {
                CustomerEmail = source.Email,
                CustomerFiscalName = source.FiscalName,
                CustomerId = source.Id
            };
        }
    }
}
