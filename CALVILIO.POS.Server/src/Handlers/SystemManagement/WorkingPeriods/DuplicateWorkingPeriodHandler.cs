/*
 * Builds a copy of an existing working period for the client. The stored period is mapped to a DTO
 * as seen by the requesting user, and its Id is cleared. Nothing is written, and the copy is
 * returned in the same response type as a newly created period.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers.Impl;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class DuplicateWorkingPeriodHandler : AutoCommitMessageHandler<DuplicateWorkingPeriodRequest>
{
    private readonly IWorkingPeriodToWorkingPeriodDTOMapper mapper;
    private readonly IWorkingPeriodRepository repository;
    private readonly IUserRepository userRepository;

    public DuplicateWorkingPeriodHandler(IWorkingPeriodToWorkingPeriodDTOMapper mapper, IWorkingPeriodRepository repository, IUserRepository userRepository)
    {
        this.mapper = mapper;
        this.repository = repository;
        this.userRepository = userRepository;
    }

    protected override AbstractMessage Process(DuplicateWorkingPeriodRequest request)
    {
        var user = userRepository.FindById(request.Sender.UserId!.Value);
        var item = repository.FindById(request.Id);
        var dto = mapper.Map(item, user);
        // Clearing the Id keeps the copy from carrying the source period's identity when the
        // client later sends it back to be saved.
        dto.Id = 0;

        return new CreateWorkingPeriodResponse
        {
            Data = dto
        };
    }
}
