/*
 * Flattens a customer into a list-row DTO. Scalar fields are copied, and the address goes through
 * an injected address mapper. The customer's valid POS groups are reduced to comma-joined
 * summaries of group names and workplace names. When the customer is valid for all POS groups,
 * both summaries are replaced by localized "all" messages.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerToCustomerInListDTOMapper : IMapper<Customer, CustomerInListDTO>
    {
        public CustomerToCustomerInListDTOMapper(IMapper<Address, AddressDTO> mapper)
        {
            this.mapper = mapper;
        }

        public CustomerInListDTO Map(Customer source)
        {
            var posGroups = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Several groups can share one workplace, so workplace names are deduplicated; for
            // example, groups A and B both in workplace W give "W", not "W,W".
            var workplaces = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

            // Without a parent customer, the parent id falls back to 0 and the parent name to an
            // empty string.
            return new CustomerInListDTO
                   {
                       ContactPerson = source.ContactPerson,
                       FiscalName = source.FiscalName,
                       AccountCode = source.AccountCode,
                       Id = source.Id,
                       Telephone = source.Telephone,
                       BusinessName = source.BusinessName,
                       Cif = source.Cif,
                       SendMailing = source.SendMailing,
                       Email = source.Email,
                       Address = mapper.Map(source.Address),
                       GroupsSummary =
                           source.ValidForAllPosGroups
                               ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS)
                               : string.Join(",", posGroups),
                       WorkplacesSummary =
                           source.ValidForAllPosGroups
                               ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES)
                               : string.Join(",", workplaces),
                       Type = source.Type.Name,
                       ParentCustomerId = source.ParentCustomer != null ? source.ParentCustomer.Id : 0,
                       ParentCustomer = source.ParentCustomer != null ? source.ParentCustomer.FiscalName : "",
                       CountryCode = source.CountryCode
                   };
        }

        /// <summary>
        /// Address mapper supplied by the constructor; Map calls it on the customer's address on
        /// every run.
        /// </summary>
        private readonly IMapper<Address, AddressDTO> mapper;
    }
}
