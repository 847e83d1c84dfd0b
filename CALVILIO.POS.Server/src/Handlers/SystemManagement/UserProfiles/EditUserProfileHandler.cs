/*
 * Loads a profile by id and returns its edition DTO so the client can show it for editing. Nothing
 * is changed here, and saving happens through a different request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles;

public class EditUserProfileHandler
    : AutoCommitMessageHandler<EditUserProfileRequest>
{
    private readonly IUserProfileRepository repository;
    private readonly IMapper<UserProfile, UserProfileForEditionDTO> mapper;

    public EditUserProfileHandler(IUserProfileRepository repository, IMapper<UserProfile, UserProfileForEditionDTO> mapper)
	{
		this.repository = repository;
		this.mapper = mapper;
	}

    protected override AbstractMessage Process(EditUserProfileRequest request)
    {
        // The repository lookup result is passed straight to the mapper without a null check.
        var profile = repository.FindById(request.Id);

        var response = new EditUserProfileResponse();
        // The same mapper is used by the create and duplicate handlers, so the form has the same
        // shape in all three cases.
        response.Data = mapper.Map(profile);

        return response;
    }
}
