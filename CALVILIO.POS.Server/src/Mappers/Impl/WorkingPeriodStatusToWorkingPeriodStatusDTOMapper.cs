/*
 * Turns one working period into a status DTO for display, passing its user through the injected
 * user mapper and copying its business day and clock-in time.
 */
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Attendance.DTOs;

using static CALVILIO.Common.System.SystemTime;
namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Builds the clock-in status of one working period for a status screen.
    /// </summary>
    public class WorkingPeriodStatusToWorkingPeriodStatusDTOMapper :
        IMapper<WorkingPeriod, WorkingPeriodStatusDTO>
    {

        private readonly IMapper<User, ClockingUserDTO> userMapper;

        public WorkingPeriodStatusToWorkingPeriodStatusDTOMapper(IMapper<User, ClockingUserDTO> userMapper)
        {
            this.userMapper = userMapper;
        }

        #region Implementation of IMapper<WorkingPeriod,WorkingPeriodStatusDTO>

        public WorkingPeriodStatusDTO Map(WorkingPeriod source)
        {
            // A period with no clock-out yet reports the current time, cut to whole seconds, as
            // ClockOut; the new Pos only fills the placeholder Clocking. CanChangeBusinessDay is
            // always false here.
            return new WorkingPeriodStatusDTO
            {
                BusinessDay = source.BusinessDay,
                User = userMapper.Map(source.User),
                ClockIn = source.In.When,
                ClockOut = source.Out.GetValueOr(new Clocking(new Pos(), NowTruncToSeconds())).When,
                CanChangeBusinessDay = false
            };
        }

        #endregion
    }
}
