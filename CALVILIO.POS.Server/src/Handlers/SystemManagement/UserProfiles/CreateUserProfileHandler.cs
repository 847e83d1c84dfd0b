/*
 * Answers a create-profile request with an editing form for a blank profile. A new, unsaved
 * CustomProfile is mapped to the edition DTO and returned, so the client starts from default
 * values.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles;

public class CreateUserProfileHandler
    : AutoCommitMessageHandler<CreateUserProfileRequest>
{
    private readonly IMapper<UserProfile, UserProfileForEditionDTO> mapper;

    public CreateUserProfileHandler(IMapper<UserProfile, UserProfileForEditionDTO> mapper)
	{
		this.mapper = mapper;
	}

    protected override AbstractMessage Process(CreateUserProfileRequest request)
	{
        CreateUserProfileResponse response = new CreateUserProfileResponse();
        // The request's contents are not read, so every call returns the same defaults.
        response.Data = mapper.Map(new CustomProfile());

        return response;
    }
}
