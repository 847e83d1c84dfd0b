/*
 * Handles a create request by clocking the sending user in right now and returning the new period
 * as a DTO. The sender's user id is resolved through the user repository. The first point of sale
 * returned by the repository is used as the clock-in location, and today's date is used as the
 * business day. The resulting period is mapped for that same user.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers.Impl;
using System.Linq;
using System.Transactions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class CreateWorkingPeriodHandler : AutoCommitMessageHandler<CreateWorkingPeriodRequest>
{
    private readonly IWorkingPeriodToWorkingPeriodDTOMapper mapper;
    private readonly IUserRepository userRepository;
    private readonly IPosRepository posRepository;

    public CreateWorkingPeriodHandler(IWorkingPeriodToWorkingPeriodDTOMapper mapper, IUserRepository userRepository, IPosRepository posRepository)
    {
        this.mapper = mapper;
        this.userRepository = userRepository;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(CreateWorkingPeriodRequest request)
    {
        // Sender.UserId must be set; reading Value of an empty nullable throws
        // InvalidOperationException.
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        // First throws InvalidOperationException when the repository holds no point of sale, so at
        // least one must exist before anyone can clock in this way.
        var pos = posRepository.FindAll().First();
        var item = WorkingPeriod.ClockIn(SystemTime.Today(), user, pos, SystemTime.NowTruncToSeconds());

        return new CreateWorkingPeriodResponse
        {
            Data = mapper.Map(item, user)
        };
    }
}
