/*
 * Produces the list row for an offer. It copies the offer's identifying fields, dates and schedule
 * description, and summarizes its valid POS groups as comma-joined group names and distinct
 * workplace names, or as localized "all" texts when the offer is valid for all groups.
 */
using System;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using System.Resources;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using System.Web;
using CALVILIO.POS.Domain.Offers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class OfferToOfferInListDTOMapper : 
        IMapper<Offer, OfferInListDTO>
    {
        public OfferInListDTO Map(Offer source)
        {
            string[] groupNames = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Workplace names are deduplicated because several groups can share one workplace;
            // without Distinct the summary would repeat it.
            string[] workplaceNames = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();
            return new OfferInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                Code = source.Code,
                From = source.FromDate,
                To = source.ToDate,
                ScheduleDescription = source.ScheduleDescription,
                Type = source.Type, 
                ApplicationMode = source.ApplicationMode,
                GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : String.Join(",", groupNames),
                WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : String.Join(",", workplaceNames)
            };
        }
    }
}
