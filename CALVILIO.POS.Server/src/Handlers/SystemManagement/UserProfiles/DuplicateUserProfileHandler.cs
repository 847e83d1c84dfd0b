/*
 * Builds an edit form for a copy of an existing profile without creating anything in storage. The
 * source profile is loaded inside a transaction and mapped to the edition DTO. The DTO is then
 * changed into a new-profile form, and the transaction is rolled back before the DTO is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles;

public class DuplicateUserProfileHandler
    : AbstractMessageHandler<DuplicateUserProfileRequest>
{
    private readonly IUserProfileRepository repository;
    private readonly IMapper<UserProfile, UserProfileForEditionDTO> mapper;

    public DuplicateUserProfileHandler(IUserProfileRepository repository, IMapper<UserProfile, UserProfileForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(DuplicateUserProfileRequest message)
    {
        // The handler manages its own transaction here rather than the auto-commit base used by
        // the sibling handlers.
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            var source = repository.FindById(message.Id);
            var duplicatedDto = mapper.Map(source);
            // Setting Id to 0 marks the DTO as a new profile, so saving it later does not
            // overwrite the source.
            duplicatedDto.Id = 0;
            // The name is changed with GetCopyOfText so it differs from the source profile's name.
            duplicatedDto.Name = duplicatedDto.Name.GetCopyOfText();

            // Rollback makes sure nothing read or mapped here is written back.
            transaction.Rollback();

            var result = new DuplicateUserProfileResponse();
            result.Data = duplicatedDto;

            return result;
        }
    }
}
