/*
 * Loads one category by the requested id and returns it mapped to the edition DTO. The editor
 * fills in that DTO and later sends it back for saving. The lookup runs in its own transaction,
 * which is committed once mapping is done.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class EditCategoryHandler : AbstractMessageHandler<EditCategoryRequest>
{
    private readonly ICategoryRepository repository;
    private readonly IMapper<Category, CategoryForEditionDTO> mapper;

    public EditCategoryHandler(ICategoryRepository repository, IMapper<Category, CategoryForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditCategoryRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            Category data = this.repository.FindById(message.Id);
            CategoryForEditionDTO dto = this.mapper.Map(data);
            // The commit comes after the mapping, so anything the mapper reads from the loaded
            // category is read inside the open transaction.
            tx.Commit();
            return new EditCategoryResponse { Data = dto };
        }
    }
}
