/*
 * Reports a user's clocking status at the workplace of the POS that sent the request. It resolves
 * the user, the sender's POS and that POS group's workplace, then asks the working-period
 * repository for the current period and maps it to a WorkingPeriodStatusDTO. When there is no
 * current period, a fresh status is returned that asks for a clock-in, with the business day taken
 * from the POS.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Attendance.DTOs;
using CALVILIO.POS.Bus.Attendance.Messages;

namespace CALVILIO.POS.Server.Handlers.Attendance
{
    public class GetWorkingPeriodStatusHandler : AutoCommitMessageHandler<GetWorkingPeriodStatusRequest>
    {
        private readonly IWorkingPeriodRepository workingPeriodRepository;

        private readonly IUserRepository userRepository;

        private readonly IWorkplaceRepository workWorkplaceRepository;

        private readonly IPosRepository posRepository;

        private readonly IMapper<WorkingPeriod, WorkingPeriodStatusDTO> mapper;

        private readonly IMapper<User, ClockingUserDTO> userMapper;

        public GetWorkingPeriodStatusHandler(IWorkingPeriodRepository workingPeriodRepository,
            IUserRepository userRepository, 
            IWorkplaceRepository workWorkplaceRepository,
            IMapper<WorkingPeriod, WorkingPeriodStatusDTO> mapper, 
            IPosRepository posRepository, 
            IMapper<User, ClockingUserDTO> userMapper)
        {
            this.workingPeriodRepository = workingPeriodRepository;
            this.userRepository = userRepository;
            this.workWorkplaceRepository = workWorkplaceRepository;
            this.mapper = mapper;
            this.posRepository = posRepository;
            this.userMapper = userMapper;
        }

        protected override AbstractMessage Process(GetWorkingPeriodStatusRequest request)
        {
            var user = this.userRepository.FindById(request.UserId);
            // The request must come from a POS. Sender.PosId.Value is read without a check, and
            // the workplace comes from that POS's group.
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
            var workplace = this.workWorkplaceRepository.FindById(pos.Group.Workplace.Id);

            // The repository result is handled as an optional: Convert maps a present period, and
            // GetValueOr supplies the default below when none exists. In that default, an open day
            // fixes the business day to the POS's and forbids changing it. A closed day uses today
            // and lets the user change it.
            var currentWorkingPeriodStatus = workingPeriodRepository.GetCurrentBy(user, workplace)
                .Convert(wp => this.mapper.Map(wp));

            // Si no existe un fichaje anterior para el usuario se devuelve tiene aniadir uno que le debe fichar Entrada siempre
            return new GetWorkingPeriodStatusResponse()
            {
                WorkingPeriodStatus = currentWorkingPeriodStatus.GetValueOr(new WorkingPeriodStatusDTO()
                {
                    CanChangeBusinessDay = !pos.IsDayOpened,
                    BusinessDay = pos.IsDayOpened ? pos.GetBusinessDay() : SystemTime.Today(),
                    User = this.userMapper.Map(user),
                    IsClockIn = true
                })
            };
        }
    }
}
