/*
 * Removes a product from a category and records an audit event for it. Process loads the product,
 * finds the category and calls RemoveCategory on the product. It then registers a
 * Menu_RemoveProductFromCategory event naming both and returns an empty response. Committing is
 * left to the AutoCommitMessageHandler base class.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
    public class RemoveProductFromCategoryHandler : AutoCommitMessageHandler<RemoveProductFromCategoryRequest>
    {
        readonly IProductRepository productRepository;
        readonly ICategoryRepository categoryRepository;
        /// <summary>
        /// Audit sink that receives the removal event after the domain change.
        /// </summary>
        readonly IAuditEventDAO auditory;

		public RemoveProductFromCategoryHandler(IProductRepository productRepository,ICategoryRepository categoryRepository,IAuditEventDAO auditory)
		{
            this.productRepository = productRepository;
            this.categoryRepository = categoryRepository;
            this.auditory = auditory;
		}

        protected override AbstractMessage Process(RemoveProductFromCategoryRequest request)
        {
            var product = productRepository.Load(request.ProductId);
            var category = categoryRepository.FindById(request.CategoryId);

            // The audit event is registered only after RemoveCategory returns, so an exception
            // from the removal also skips the audit entry.
            product.RemoveCategory(category);

            //
            // AUDITORÍA
            //

            auditory.Register(Audit.Event(AuditEventType.Menu_RemoveProductFromCategory, request).Text(Res.Msg.MSG_REMOVED_PRODUCT_FROM_CATEGORY, Audit.String(product), Audit.String(category)));

            // The response carries no data; success is signalled by the absence of an exception.
            return new RemoveProductFromCategoryResponse();
        }
    }
}
