/*
 * Reports whether sizes can be removed from a product by asking the DAO, size by size, if the
 * product has movements in that size. Removal is allowed only if none of the listed sizes has
 * movements. When it is not, the reason names every blocking size.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class CanDeleteSizesFromProductHandler : AutoCommitMessageHandler<CanDeleteSizesFromProductRequest>
    {
        private readonly ISizeAndColorDAO sizeAndColorDAO;

        public CanDeleteSizesFromProductHandler(ISizeAndColorDAO sizeAndColorDAO)
        {
            this.sizeAndColorDAO = sizeAndColorDAO;
        }

        protected override AbstractMessage Process(CanDeleteSizesFromProductRequest request)
        {
            // Sizes with movements map to their name and the rest to an empty string, which is
            // filtered out. This costs one DAO query per requested size.
            var sizesWithMovements = request.Sizes.Select(size =>
                                                        {
                                                            var exists = sizeAndColorDAO.ExistAnySizeMovement(request.ProductId, size.Id);

                                                            return exists ? size.Name : string.Empty;
                                                        })
                                            .Where(x => !string.IsNullOrEmpty(x))
                                            .ToArray();

            // No sizes, or no size with movements, means the sizes can be deleted. Example: if S
            // and XL have movements, the reason is built from "S, XL".
            var canBeDeleted = sizesWithMovements.Length == 0;

            return new CanDeleteColorsFromProductResponse
                    {
                CanBeDeleted = canBeDeleted,
                Reason = canBeDeleted 
                                    ?  string.Empty
                                    :  Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_CANNOT_DELETE_SIZE_FROM_PRODUCT_WITH_MOVEMENTS
                                                                        ,string.Join(", ",sizesWithMovements))
            };
        }
    }
}
