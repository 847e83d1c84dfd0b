/*
 * Collects the tags of all categories into one sorted list without duplicates. Unlike the other
 * handlers, it opens no transaction of its own.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class GetAllCategoryTagsHandler : AbstractMessageHandler<GetAllCategoryTagsRequest>
{
    private readonly ICategoryRepository repository;

    public GetAllCategoryTagsHandler(ICategoryRepository repository)
    {
        this.repository = repository;
    }

    public override AbstractMessage Handle(GetAllCategoryTagsRequest message)
    {
        return new GetAllCategoryTagsResponse
        {
            Tags = this.repository.FindAll().SelectMany(x => x.Tags).OrderBy(x => x).Distinct().ToArray()
        };
    }
}
