/*
 * Builds the data-sheet DTO shown for a product. It looks up the sheet's image through the image
 * DAO and copies the image's content and id next to the sheet text.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductDataSheetToProductDataSheetDTOMapper : IMapper<ProductDataSheet, ProductDataSheetDTO>
    {
        private readonly IImageDAO dao;

        public ProductDataSheetToProductDataSheetDTOMapper(IImageDAO dao)
        {
            this.dao = dao;
        }

        public ProductDataSheetDTO Map(ProductDataSheet source)
        {
            // When the lookup gives null, the DTO gets an empty content collection and Guid.Empty
            // instead of null.
            var image = dao.FindById(source.ImageId);
            return new ProductDataSheetDTO()
            {
                ProductId = source.Product.Id,
                Text = source.Text,
                ImageContent = image == null ? [] : image.Content,
                ImageId = image == null ? Guid.Empty : image.Id
            };
        }
    }
}
