/*
 * Attaches a category to a product. It loads the product and the category by the ids in the
 * request, adds the category to the product, records an audit event naming both, and returns an
 * empty response. All of this work runs in Process, which overrides the one in
 * AutoCommitMessageHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class AddProductToCategoryHandler : AutoCommitMessageHandler<AddProductToCategoryRequest> {
    private readonly IProductRepository productRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IAuditEventDAO auditory;

    public AddProductToCategoryHandler(IProductRepository productRepository, ICategoryRepository categoryRepository, IAuditEventDAO auditory) {
      this.productRepository = productRepository;
      this.categoryRepository = categoryRepository;
      this.auditory = auditory;
    }

    protected override AbstractMessage Process(AddProductToCategoryRequest request) {
      var product = productRepository.Load(request.ProductId);
      var cat = categoryRepository.FindById(request.CategoryId);

      product.AddCategory(cat);

      // The audit entry is registered after AddCategory. If that domain call throws, no audit
      // event is written.
      auditory.Register(Audit.Event(AuditEventType.Menu_AddProductToCategory, request)
        .Text(Res.Msg.MSG_ADDED_PRODUCT_TO_CATEGORY, Audit.String(product), Audit.String(cat)));
      return new AddProductToCategoryResponse();
    }
  }
}
