/*
 * Flattens a family into a list row, replacing the major group and parent family with their Id and
 * name and summing up its POS groups as text. When the family is valid for all POS groups, both
 * summaries become localized "all" messages. Otherwise they are comma-joined names, with workplace
 * names de-duplicated because several groups can share one workplace.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class FamilyToFamilyInListDTOMapper : IMapper<CALVILIO.POS.Domain.Catalogue.Family, CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyInListDTO>
    {
        public FamilyInListDTO Map(Domain.Catalogue.Family source)
        {
            // Group names keep one entry per valid group, in the order the collection yields them;
            // duplicates are not removed here.
            var groupNames = source.ValidPosGroups.Select(x => x.Name).ToArray();
            var workplaceNames = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

            var dto = new CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyInListDTO()
            {
                Id = source.Id,
                Name = source.Name,
                MajorGroupId = source.MajorGroup.Id,
                MajorGroup = source.MajorGroup.Name,
                ParentFamilyId = source.ParentFamily.Id,
                ParentFamily = source.ParentFamily.Name,
                ShowInPos = source.ShowInPos,
                ShowInMenuConfiguration = source.ShowInMenuConfiguration,
                InvoicePrintOrder = source.InvoicePrintOrder,
                GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", groupNames),
                WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplaceNames),
            };

            return dto;
        }
    }
}
