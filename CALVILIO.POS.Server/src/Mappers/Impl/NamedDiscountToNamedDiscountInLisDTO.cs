/*
 * Produces the compact list row for a named discount. Its valid POS groups become comma-joined
 * summaries of group names and of distinct workplace names, or a localized "all" text when the
 * discount applies to all groups.
 */
using System;
using System.Linq;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class NamedDiscountToNamedDiscountInLisDTO :
        IMapper<NamedDiscount, NamedDiscountInListDTO>
    {
        public NamedDiscountInListDTO Map(NamedDiscount source)
        {
            string[] groupNames = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Distinct collapses workplaces shared by several groups, so two groups in one
            // workplace list that workplace once; group names are not deduplicated.
            string[] workplaceNames = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();
            return new NamedDiscountInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                PercentageOrCash = (source.Mode == DiscountMode.Rate ? source.RateOrCash * 100 : source.RateOrCash),
                Type = source.Type,
                Mode = source.Mode,
                GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : String.Join(",", groupNames),
                WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : String.Join(",", workplaceNames)
            };
        }
    }
}
