/*
 * Tells whether a product may be deleted by checking, through the product loader, whether the
 * product has any stock parents. Deletion is refused when any parent exists, and the reason then
 * carries the localized explanation.
 */
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using System.Linq;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class CanDeleteProductHandler : AutoCommitMessageHandler<CanDeleteProductRequest>
    {
        private readonly IProductLoader loader;

        public CanDeleteProductHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(CanDeleteProductRequest request)
        {
            // Only the existence of a parent matters here, so Any stops at the first result.
            var parents = loader.FindParentFromStockProduct(request.Id, false).Any();
            // Reason stays empty when deletion is allowed; otherwise AppendLine leaves a trailing
            // line break after the message.
            var reason = new StringBuilder();
            if (parents)
            {
                reason.AppendLine(Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_CANNOT_DELETE_PRODUCT_WITH_STOCK_PARENTS));
            }

            return new CanDeleteProductResponse
                    {
                CanBeDeleted = !parents,
                Reason = reason.ToString()
            };
        }
    }
}
