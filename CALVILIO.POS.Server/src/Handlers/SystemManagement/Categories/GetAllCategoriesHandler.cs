/*
 * Returns every category as a list DTO, mapping each one inside a single transaction that is
 * committed after the array is built.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class GetAllCategoriesHandler : AbstractMessageHandler<GetAllCategoriesRequest>
{
    private readonly ICategoryRepository repository;
    private readonly IMapper<Category, CategoryInListDTO> mapper;

    public GetAllCategoriesHandler(ICategoryRepository repository, IMapper<Category, CategoryInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(GetAllCategoriesRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            // ToArray forces the mapping to run here, before the commit and before the using block
            // disposes the transaction. Returning the deferred Select instead would map after
            // both. An empty repository yields an empty array.
            CategoryInListDTO[] all = this.repository.FindAll().Select(category => this.mapper.Map(category)).ToArray();
            tx.Commit();
            return new GetAllCategoriesResponse { All = all };
        }
    }
}
