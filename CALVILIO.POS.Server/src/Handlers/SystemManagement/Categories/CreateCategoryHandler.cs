/*
 * Answers a create-category request with the editable DTO of a fresh Category, which the handler
 * never saves. The mapping runs inside an explicit unit-of-work transaction, and that transaction
 * is committed before the response is built.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

/// <summary>
/// Handler for create category
/// </summary>
public class CreateCategoryHandler : AbstractMessageHandler<CreateCategoryRequest>
{
    private readonly IMapper<Category, Bus.SystemManagement.DTOs.CategoryForEditionDTO> mapper;

    public CreateCategoryHandler(IMapper<Category, Bus.SystemManagement.DTOs.CategoryForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(CreateCategoryRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            // The Category is built here and only mapped. Its Id and fields are whatever its
            // constructor leaves.
            var categoryDTO = this.mapper.Map(new Category());

            tx.Commit();

            return new CreateCategoryResponse
            {
                Data = categoryDTO
            };
        }
    }
}
