/*
 * Builds the list-row view of a category, including its parent's name and id, its tags, and
 * comma-joined summaries of the POS groups and workplaces it applies to.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CategoryToCategoryInListDTOMapper: IMapper<Category, CategoryInListDTO>
{
    public CategoryInListDTO Map(Category source)
    {
        var groups = source.ValidPosGroups.Select(x => x.Name).ToArray();
        // Distinct collapses workplaces shared by several groups: groups A and B, both in
        // workplace W, give the groups summary "A,B" but the workplaces summary "W". Both arrays
        // are built even when the category is valid for all groups, but then only the localized
        // text is used.
        var workplaces = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

        return new CategoryInListDTO
        {
            Id = source.Id,
            Name = source.Name,
            ParentCategory = source.ParentCategory.Name,
            ParentCategoryId = source.ParentCategory.Id,
            ShowInPos = source.ShowInPos,
            ShowInMenuConfiguration = source.ShowInMenuConfiguration,
            GroupsSummary = source.ValidForAllPosGroups
                ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", groups),
            WorkplacesSummary = source.ValidForAllPosGroups
                ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplaces),
            TagsSummary = string.Join(",", source.Tags),
            Tags = source.Tags
        };

    }
}
