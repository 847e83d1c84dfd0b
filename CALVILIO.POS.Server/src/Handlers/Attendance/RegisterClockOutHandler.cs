/*
 * Records a clock-out against the user's current working period at the workplace of the sender's
 * POS. It loads the user, the POS and that POS group's workplace, then fetches the current period
 * and checks that one exists. It applies ClockOut with the POS and the requested time, then stamps
 * the Sender and writes an audit event, as the clock-in handler does.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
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
    public class RegisterClockOutHandler : AutoCommitMessageHandler<RegisterClockOutRequest>
    {
        private readonly IWorkingPeriodRepository workingPeriodRepository;

        private readonly IUserRepository userRepository;

        private readonly IPosRepository posRepository;

        private readonly IWorkplaceRepository workplaceRepository;

        private readonly IAuditEventDAO auditory;

        public RegisterClockOutHandler(IWorkingPeriodRepository workingPeriodRepository,
            IUserRepository userRepository,
            IPosRepository posRepository,
            IWorkplaceRepository workplaceRepository,
            IAuditEventDAO auditory)
        { 
            this.workingPeriodRepository = workingPeriodRepository;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.workplaceRepository = workplaceRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(RegisterClockOutRequest request)
        {
            var user = this.userRepository.FindById(request.WorkingPeriodStatus.User.Id);
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
            var workplace = this.workplaceRepository.FindById(pos.Group.Workplace.Id);
            // The period is looked up by the workplace of the POS sending the request. A period
            // opened at another workplace is therefore not found here.
            var currentWorkingPeriod = this.workingPeriodRepository.GetCurrentBy(user, workplace);

            // A clock-out needs an earlier clock-in. The assertion checks this before the period
            // is changed, the sender is rewritten or anything is audited.
            Check.Assert(currentWorkingPeriod.HasValue, "No se puede hacer un fichaje de salida si no hay entrada");

            // Apply runs the lambda only on a present period. ClockOut.Value must be set in the
            // request.
            currentWorkingPeriod.Apply(wp => wp.ClockOut(pos, request.WorkingPeriodStatus.ClockOut.Value));

            // Rewriting Sender here makes the audit event built from the request name the user who
            // clocked out and the POS used.
            request.Sender.UserId = user.Id;
            request.Sender.UserName = user.Name;
            request.Sender.PosId = pos.Id;
            request.Sender.PosName = pos.Name;

            // The message gets the user name, the clock-out time and the business day.
            this.auditory.Register(Audit.Event(AuditEventType.Clocking_RegisterOut, request).Text(Msg.MSG_USER_CLOCKED_OUT,
                    user.Name, 
                    request.WorkingPeriodStatus.ClockOut.Value, 
                    request.WorkingPeriodStatus.BusinessDay));

            return new RegisterClockOutResponse();
        }
    }
}
