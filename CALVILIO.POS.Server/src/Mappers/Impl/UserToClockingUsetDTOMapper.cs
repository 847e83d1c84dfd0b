/*
 * Builds the user entry for the attendance clocking screen. It turns four attendance permissions
 * of the user's profile into booleans and maps the user's style.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;
using CALVILIO.POS.Bus.Attendance.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserToClockingUsetDTOMapper : IMapper<User, ClockingUserDTO>
	{
		private readonly IMapper<Domain.Style, StyleDTO> styleMapper;
		public UserToClockingUsetDTOMapper(IMapper<Domain.Style, StyleDTO> styleMapper)
		{
			this.styleMapper = styleMapper;
		}

		public ClockingUserDTO Map(User source)
		{
			// Only the general Password field is checked here, not a machine-specific one; a null
			// or empty value means no password is asked. Each Can flag calls GetPermissions again
			// and scans it, and a profile without that permission gives false.
			return new ClockingUserDTO
			{
				Id = source.Id,
				Name = source.Name,
				RequiresPassword = !string.IsNullOrEmpty(source.Password),
                CanClockingWithPassword = source.Profile.GetPermissions().Any(p => p == Permission.Attendance_ClockingWithPassword),
                CanModifyClockInDateTime = source.Profile.GetPermissions().Any(p => p == Permission.Attendance_ModifyClockInDateTime),
                CanModifyClockOutDateTime = source.Profile.GetPermissions().Any(p => p == Permission.Attendance_ModifyClockOutDateTime),
				CanClockingWithCardNumber = source.Profile.GetPermissions().Any(p => p == Permission.Attendance_ClockingWithCardNumber),
				ShowInClockings = source.ShowInClockings,
				Style = styleMapper.Map(source.Style),
			};
		}
	}
}
