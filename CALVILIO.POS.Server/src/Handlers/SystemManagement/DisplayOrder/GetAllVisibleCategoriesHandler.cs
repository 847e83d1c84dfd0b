/*
 * Returns every catalogue category whose ShowInPos flag is set, each mapped to a list DTO, in the
 * order FindAll yields them. No field of the request is read.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using DomainRepositories = CALVILIO.POS.Domain.Repositories;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;
public class GetAllVisibleCategoriesHandler : AutoCommitMessageHandler<GetAllVisibleCategoriesRequest>
{
    private readonly DomainRepositories.ICategoryRepository categoryRepository;
    private readonly IMapper<Category, CategoryInListDTO> mapper;

    public GetAllVisibleCategoriesHandler(DomainRepositories.ICategoryRepository categoryRepository, IMapper<Category, CategoryInListDTO> mapper)
    {
        this.categoryRepository = categoryRepository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllVisibleCategoriesRequest request)
    {
        // The ShowInPos filter is applied to whatever FindAll returns. When no category qualifies,
        // ToArray gives an empty array rather than null.
        var categories = categoryRepository.FindAll().Where(x => x.ShowInPos).Select(x => mapper.Map(x)).ToArray();

        return new GetAllVisibleCategoriesResponse
        {
            Categories = categories
        };
    }
}
