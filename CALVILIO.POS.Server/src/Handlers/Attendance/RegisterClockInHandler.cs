/*
 * Records a clock-in. It loads the user named in the status DTO and the sender's POS, then has
 * WorkingPeriod.ClockIn build the period with the repository's Add as the storage callback.
 * Finally it stamps the resolved user and POS onto the request's Sender and writes an audit event
 * from that request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Attendance.Messages;

namespace CALVILIO.POS.Server.Handlers.Attendance
{
    public class RegisterClockInHandler : AutoCommitMessageHandler<RegisterClockInRequest>
    {
        private readonly IWorkingPeriodRepository workingPeriodRepository;

        private readonly IUserRepository userRepository;

        private readonly IPosRepository posRepository;

        private readonly IAuditEventDAO auditory;

        public RegisterClockInHandler(IWorkingPeriodRepository workingPeriodRepository,
            IUserRepository userRepository,
            IPosRepository posRepository,
            IAuditEventDAO auditory)
        {
            this.workingPeriodRepository = workingPeriodRepository;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(RegisterClockInRequest request)
        {
            var user = this.userRepository.FindById(request.WorkingPeriodStatus.User.Id);
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);

            // Only the date part of BusinessDay is passed, so its time is dropped. ClockIn.Value
            // must be set. Storage is handed in as the Add delegate rather than called here.
            WorkingPeriod.ClockIn(request.WorkingPeriodStatus.BusinessDay.Date, user, pos, request.WorkingPeriodStatus.ClockIn.Value, this.workingPeriodRepository.Add);

            // These overwrite the sender details with the resolved user and POS before auditing.
            // The event built from the request therefore carries the user who clocked in.
            request.Sender.UserId = user.Id;
            request.Sender.UserName = user.Name;
            request.Sender.PosId = pos.Id;
            request.Sender.PosName = pos.Name;

            // The audit text is filled with the user name, the clock-in time and the business day,
            // in that order.
            this.auditory.Register(Audit.Event(AuditEventType.Clocking_RegisterIn, request).Text(Msg.MSG_USER_CLOCKED_IN,
                    user.Name,
                    request.WorkingPeriodStatus.ClockIn.Value,
                    request.WorkingPeriodStatus.BusinessDay));

            return new RegisterClockInResponse();
        }
    }
}
