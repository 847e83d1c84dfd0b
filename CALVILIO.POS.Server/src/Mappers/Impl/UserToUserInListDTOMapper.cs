/*
 * Builds the user list row, summarising the user's profile, POS groups and workplaces as text.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserToUserInListDTOMapper : IMapper<User, UserInListDTO>
	{
		public UserInListDTO Map(User source)
		{
            var posGroups = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Several groups can share a workplace, so the names are deduplicated. For example,
            // groups A and B both in workplace W give the summary W.
            var workplaces = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();
            // A user valid for all POS groups gets the localized all-groups and all-workplaces
            // messages instead of joined names. With no groups, the joins give empty strings.
            return new UserInListDTO
			{
				Id = source.Id,
				Name = source.Name,
				ProfileId = source.Profile.Id,
				ProfileName = source.Profile.Name,
				GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", posGroups),
                WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplaces),
                Priority = source.Priority
            };
		}
	}
}
