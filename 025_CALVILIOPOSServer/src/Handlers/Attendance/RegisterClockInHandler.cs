using CALVILIO.POS.Bus.Common.Messages;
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
    }
}
