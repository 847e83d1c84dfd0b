/*
 * Reads product data sheets into DTOs, adding the stored image bytes for each one, and reads the
 * sheet texts for many products in batches. The single-product lookup goes through the array
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductDataSheetProvider : IProductDataSheetProvider
    {
        private readonly IProductDataSheetRepository repository;
        private readonly IImageDAO imageDAO;

        public ProductDataSheetProvider(IProductDataSheetRepository repository, IImageDAO imageDAO)
        {
            this.repository = repository;
            this.imageDAO = imageDAO;
        }

        public ProductDataSheetDTO GetDataSheet(int productId)
        {
            // Returns an empty DTO when the product has no sheet. SingleOrDefault throws if the
            // repository returns more than one sheet for the id.
            return GetDataSheets(productId.AsArray()).SingleOrDefault() ?? new ProductDataSheetDTO();
        }

        public ProductDataSheetDTO[] GetDataSheets(int[] productIds)
        {
            return repository.FindByProducts(productIds).Select(x =>
            {
                // Loads one image per sheet. A missing image yields an empty byte array rather
                // than null.
                var image = imageDAO.FindById(x.ImageId);
                return new ProductDataSheetDTO
                {
                    ProductId = x.Product.Id,
                    ImageId = x.ImageId,
                    ImageContent = image != null ? image.Content : new byte[] {},
                    Text = x.Text
                };
            }).ToArray();
        }

        public IDictionary<int, string> GetTextsFrom(int[] productIds)
        {
            // Queries at most 500 ids at a time to keep each IN list bounded. It runs on
            // UnitOfWork.CurrentSession, so a unit of work must be open. ToDictionary throws if
            // two sheets share a product id. Null text becomes "".
            return productIds.Partition(500).SelectMany(ids => UnitOfWork.CurrentSession.QueryOver<Domain.Catalogue.ProductDataSheet>().WhereRestrictionOn(x => x.Product.Id).IsIn(ids).List())
                .ToDictionary(x => x.Product.Id, x => string.IsNullOrEmpty(x.Text) ? "" : x.Text);
        }
    }
}
