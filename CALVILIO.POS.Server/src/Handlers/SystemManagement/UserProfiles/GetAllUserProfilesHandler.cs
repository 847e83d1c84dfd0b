/*
 * Returns every user profile as a list entry. It loads all profiles from the repository and maps
 * each one with the list-DTO mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles;

public class GetAllUserProfilesHandler
    : AutoCommitMessageHandler<GetAllUserProfilesRequest>
{
    private readonly IUserProfileRepository repository;
    private readonly IMapper<UserProfile, UserProfileInListDTO> mapper;

    public GetAllUserProfilesHandler(IUserProfileRepository repository,
                                     IMapper<UserProfile, UserProfileInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllUserProfilesRequest request)
    {
        GetAllUserProfilesResponse response = new GetAllUserProfilesResponse();
        // The projection is materialised with ToArray, so mapping finishes before the response
        // leaves the handler. An empty repository gives an empty array.
        response.All = repository.FindAll().Select(x => this.mapper.Map(x)).ToArray();

        return response;
    }
}
