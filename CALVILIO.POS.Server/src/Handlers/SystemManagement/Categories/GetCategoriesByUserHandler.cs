/*
 * Lists the categories that the data-by-user service returns for the user who sent the request,
 * each mapped to a list DTO. The work happens in Process, which the AutoCommitMessageHandler base
 * calls.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class GetCategoriesByUserHandler : AutoCommitMessageHandler<GetCategoriesByUserRequest>
{
    private readonly IDataByUserService dataService;
    private readonly IMapper<Category, CategoryInListDTO> mapper;

    public GetCategoriesByUserHandler(IDataByUserService dataService, IMapper<Category, CategoryInListDTO> mapper)
    {
        this.dataService = dataService;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetCategoriesByUserRequest request)
    {
        // The sender must carry a user id. Its Value is read directly, so a request without one
        // fails before any lookup.
        CategoryInListDTO[] all = this.dataService.GetCategoriesBy(request.Sender.UserId.Value).Select(this.mapper.Map).ToArray();
        return new GetCategoriesByUserResponse { All = all };
    }
}
