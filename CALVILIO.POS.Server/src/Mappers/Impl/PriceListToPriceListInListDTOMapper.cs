/*
 * Builds a list row for a price list with comma-joined summaries of its POS groups and their
 * workplaces. When the list is valid for all POS groups, both summaries are replaced by localized
 * "all" messages.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PriceListToPriceListInListDTOMapper: IMapper<PriceList, PriceListInListDTO>
    {
        public PriceListInListDTO Map(PriceList source)
        {
            string[] posGroupNames = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Workplace names are de-duplicated but group names are not. Example: groups A and B
            // in workplace W1 and C in W2 give "A,B,C" and "W1,W2".
            string[] workplacesNames = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

            return new PriceListInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                TicketType = source.TicketType,
                GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", posGroupNames),
                WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplacesNames)
            };
        }
    }
}
