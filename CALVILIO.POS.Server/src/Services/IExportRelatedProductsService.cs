/*
 * Exports the related products of one product id as a byte array.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.Server.Services
{
    public interface IExportRelatedProductsService
    {
        byte[] Export(int productId);
    }
}
