/*
 * Reports whether colors can be removed from a product by asking the DAO, color by color, if the
 * product has movements in that color. Removal is allowed only when no listed color has movements.
 * Otherwise the reason lists the blocking color names.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class CanDeleteColorsFromProductHandler : AutoCommitMessageHandler<CanDeleteColorsFromProductRequest>
    {
        private readonly ISizeAndColorDAO sizeAndColorDAO;

        public CanDeleteColorsFromProductHandler(ISizeAndColorDAO sizeAndColorDAO)
        {
            this.sizeAndColorDAO = sizeAndColorDAO;
        }

        protected override AbstractMessage Process(CanDeleteColorsFromProductRequest request)
        {
            
            // This makes one DAO query per color. A color with movements yields its name and one
            // without yields an empty string, which the Where then drops.
            var colorsWithMovements = request.Colors.Select(color =>
                                {
                                    var exists = sizeAndColorDAO.ExistAnyColorMovement(request.ProductId, color.Id);

                                    return exists ? color.Name : string.Empty;
                                })
                                .Where(x => !string.IsNullOrEmpty(x))
                                .ToArray();

            // An empty or movement-free color list gives true with an empty reason. If Red and
            // Blue both have movements, the message gets "Red, Blue".
            var canBeDeleted = colorsWithMovements.Length == 0;

            return new CanDeleteColorsFromProductResponse
                   {
                CanBeDeleted = canBeDeleted,
                Reason = canBeDeleted 
                                    ?  string.Empty
                                    :  Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_CANNOT_DELETE_COLOR_FROM_PRODUCT_WITH_MOVEMENTS
                                                    ,string.Join(", ",colorsWithMovements))
            };
        }
    }
}
