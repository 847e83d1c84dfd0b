/*
 * Loads a working period by id and returns it mapped to a DTO for editing, without changing
 * anything. The mapper receives the requesting user alongside the period, so the DTO can depend on
 * who is asking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers.Impl;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class EditWorkingPeriodHandler : AutoCommitMessageHandler<EditWorkingPeriodRequest>
{
    private readonly IWorkingPeriodRepository repository;
    private readonly IUserRepository userRepository;
    private readonly IWorkingPeriodToWorkingPeriodDTOMapper mapper;

    public EditWorkingPeriodHandler(IWorkingPeriodRepository repository, IWorkingPeriodToWorkingPeriodDTOMapper mapper, IUserRepository userRepository)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.userRepository = userRepository;
    }

    protected override AbstractMessage Process(EditWorkingPeriodRequest request)
    {
        // Sender.UserId must be set; reading Value of an empty nullable throws
        // InvalidOperationException.
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        var item = repository.FindById(request.Id);
        return new EditWorkingPeriodResponse
        {
            Data = mapper.Map(item, user)
        };
    }
}
