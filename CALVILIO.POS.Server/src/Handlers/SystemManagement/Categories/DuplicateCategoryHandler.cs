/*
 * Builds an unsaved copy of an existing category for the editor. The stored category is loaded and
 * mapped to an edition DTO, and then its identity and texts are changed so the client can save it
 * as a new record. The transaction is rolled back, so the request commits nothing.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class DuplicateCategoryHandler : AbstractMessageHandler<DuplicateCategoryRequest>
{
    private readonly ICategoryRepository categoryRepository;
    private readonly IMapper<Category, CategoryForEditionDTO> categoryMapper;

    public DuplicateCategoryHandler(ICategoryRepository categoryRepository, IMapper<Category, CategoryForEditionDTO> categoryMapper)
    {
        this.categoryRepository = categoryRepository;
        this.categoryMapper = categoryMapper;
    }

    public override AbstractMessage Handle(DuplicateCategoryRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            Category data = this.categoryRepository.FindById(message.Id);
            CategoryForEditionDTO duplicatedCategory = this.categoryMapper.Map(data);
            // An Id of 0 makes SaveCategoryHandler create a new Category instead of overwriting
            // the source.
            duplicatedCategory.Id = 0;
            duplicatedCategory.Name = duplicatedCategory.Name.MarkAsCopy();
            duplicatedCategory.Style.Text = duplicatedCategory.Style.Text.MarkAsCopy();
            // Replaces the extra info with a new DTO that holds copies of the source name and text
            // rather than the mapped instances.
            duplicatedCategory.ExtraInfo = new DigitalMenuItemExtraInfoForEditionDTO
            {
                Name = duplicatedCategory.ExtraInfo.Name.GetCopyOfText(),
                Text = duplicatedCategory.ExtraInfo.Text.GetCopyOfText(),
            };
            tx.Rollback();
            return new DuplicateCategoryResponse { Data = duplicatedCategory };
        }
    }
}
