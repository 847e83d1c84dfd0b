/*
 * Copies a user profile's id, name and admin flag into the lightweight list entry and leaves out
 * its permissions.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserProfileToUserProfileInListDTOMapper : IMapper<UserProfile, UserProfileInListDTO>
	{
		public UserProfileInListDTO Map(UserProfile source)
		{
			return new UserProfileInListDTO
			{
				Id = source.Id,
				Name = source.Name,
                IsAdmin = source.IsAdmin
			};
		}
	}
}
