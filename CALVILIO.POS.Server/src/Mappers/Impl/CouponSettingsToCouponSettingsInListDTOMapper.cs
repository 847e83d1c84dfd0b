/*
 * Builds the list-row view of coupon settings, with the creating and consuming sale formats
 * reduced to names and the valid groups and workplaces summarized as text.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CouponSettingsToCouponSettingsInListDTOMapper : IMapper<CouponSettings, CouponSettingsInListDTO>
{
    /// <summary>
    /// Missing sale formats become empty strings, and a missing duration becomes 0, so the row has
    /// no null fields.
    /// </summary>
    public CouponSettingsInListDTO Map(CouponSettings source)
    {
        var groups = source.ValidPosGroups.Select(x => x.Name).ToArray();
        // Workplaces shared by several groups appear once. The joined strings are replaced by
        // localized "all" texts when the settings apply to every group.
        var workplaces = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

        return new CouponSettingsInListDTO
        {
            Id = source.Id,
            Name = source.Name,
            CreatedBy = source.CreatedBy?.Name ?? string.Empty,
            ConsumedBy = source.ConsumedBy?.Name ?? string.Empty,
            DurationInDays = source.DurationInDays ?? 0,
            GroupsSummary = source.ValidForAllPosGroups
                ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS)
                : string.Join(",", groups),
            WorkplacesSummary = source.ValidForAllPosGroups
                ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES)
                : string.Join(",", workplaces)
        };
    }
}
