/*
 * Deletes a category, clears every reference to it, then records an audit event. Process runs
 * under AutoCommitMessageHandler, so all steps share one unit of work. The order is: textual-info
 * rows for the category, then each product in the category dropping its link, then the category
 * itself, and finally the audit entry naming it.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

public class DeleteCategoryHandler : AutoCommitMessageHandler<DeleteCategoryRequest>
{
    private readonly ICategoryRepository repository;
    private readonly IProductRepository productRepository;
    private readonly IDigitalMenuItemTextualInfoRepository textualInfoRepository;
    private readonly IAuditEventDAO auditory;

    public DeleteCategoryHandler(
        ICategoryRepository repository,
        IAuditEventDAO auditory,
        IProductRepository productRepository,
        IDigitalMenuItemTextualInfoRepository textualInfoRepository)
    {
        this.repository = repository;
        this.productRepository = productRepository;
        this.textualInfoRepository = textualInfoRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(DeleteCategoryRequest request)
    {
        var category = repository.FindById(request.Id);

        // Dependent rows and product links are removed before repository.Delete, so nothing still
        // points at the category when it goes.
        this.textualInfoRepository.DeleteBy(category);

        this.productRepository.FindByCategory(category).Each(x => x.RemoveCategory(category));

        repository.Delete(category);

        // The audit text is built from the category object loaded above, after its delete has been
        // issued.
        auditory.Register(
            Services.Audit.Event(Bus.Security.DTOs.AuditEventType.Category_Delete, request)
                .Text(
                    Res.Msg.MSG_CATEGORY_DELETED,
                    Audit.String(category)));

        return new DeleteCategoryResponse();
    }
}
