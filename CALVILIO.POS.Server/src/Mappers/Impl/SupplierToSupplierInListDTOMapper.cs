/*
 * Produces the list-row DTO for a Supplier by copying its contact fields and mapping its address.
 * It condenses the supplier's POS groups into two comma-joined summaries, one of group names and
 * one of workplace names. When the supplier applies to all groups, each summary is a localized
 * message instead.
 */
using System.Linq;


using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SupplierToSupplierInListDTOMapper : IMapper<Supplier, SupplierInListDTO>
    {
        private readonly IMapper<Address, AddressDTO> addressMapper;

        public SupplierToSupplierInListDTOMapper(IMapper<Address, AddressDTO> addressMapper)
        {
            this.addressMapper = addressMapper;
        }

        public SupplierInListDTO Map(Supplier source)
        {
            // Both name arrays are built even when ValidForAllPosGroups makes them unused. They
            // are joined with "," and no space, so an empty list gives an empty string.
            var posGroupNames = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Workplace names pass through Distinct but group names do not. Groups A and B in the
            // same workplace W give "A,B" and "W".
            var workplaceNames = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

            return new SupplierInListDTO
                       {
                           Cif = source.Cif,
                           FiscalName = source.FiscalName,
                           Id = source.Id,
                           Telephone = source.Telephone,
                           BusinessName = source.BusinessName,
                           AccountCode = source.AccountCode,
                           Email = source.Email,
                           Address = addressMapper.Map(source.Address),
                           GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", posGroupNames),
                           WorkplaceSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplaceNames),
                       };
        }
    }
}
