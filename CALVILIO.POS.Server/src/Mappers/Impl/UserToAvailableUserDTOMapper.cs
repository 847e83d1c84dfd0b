/*
 * Builds the entry for a user who can be picked on a given machine type, including the user's
 * mapped style.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserToAvailableUserDTOMapper : IUserToAvailableUserDTOMapper
	{
		private readonly IMapper<Domain.Style, Bus.Common.DTOs.StyleDTO> mapper;

		public UserToAvailableUserDTOMapper(IMapper<Domain.Style, Bus.Common.DTOs.StyleDTO> mapper)
		{
			this.mapper = mapper;
		}

		/// <summary>
		/// RequiresPassword is true only when the password stored for this machine type is
		/// non-empty; a null or empty value means no password prompt.
		/// </summary>
		public AvailableUserDTO Map(User user, MachineType machineType)
		{
			return new AvailableUserDTO
			{
				Id = user.Id,
				Name = user.Name,
				Style = mapper.Map(user.Style),
                RequiresPassword = !string.IsNullOrEmpty(user.GetPasswordFor(machineType))
			};
		}
	}
}
