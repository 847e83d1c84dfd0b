/*
 * Answers whether movements exist for sizes or colors, either in bulk by ids or for one product,
 * and whether a product has movements with size and color or without them.
 */
namespace CALVILIO.POS.Domain.Services
{
    public interface ISizeAndColorDAO
    {
        bool ExistsAnySizeMovement(params int[] sizeIds);
        bool ExistsAnyColorMovement(params int[] colorIds);
        bool ExistAnySizeMovement(int productId, int sizeId);
        bool ExistAnyColorMovement(int productId, int colorId);
        bool ExistAnyMovementWithSizeAndColor(int productId);
        bool ExistAnyMovementWithoutSizeAndColor(int productId);
    }
}
