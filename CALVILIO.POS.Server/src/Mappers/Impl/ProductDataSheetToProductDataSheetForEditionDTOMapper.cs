/*
 * Builds the editable form of a product data sheet: the text plus the sheet's image, fetched by id
 * through the image DAO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductDataSheetToProductDataSheetForEditionDTOMapper : IMapper<ProductDataSheet, ProductDataSheetForEditionDTO>
    {
        private readonly IImageDAO dao;

        public ProductDataSheetToProductDataSheetForEditionDTOMapper(IImageDAO dao)
        {
            this.dao = dao;
        }

        public ProductDataSheetForEditionDTO Map(ProductDataSheet source)
        {
            // A null lookup gives an empty content collection and Guid.Empty, so the editor gets
            // values rather than nulls.
            var image = dao.FindById(source.ImageId);
            return new ProductDataSheetForEditionDTO()
            {
                Text = source.Text,
                ImageContent = image == null ? [] : image.Content,
                ImageId = image == null ? Guid.Empty : image.Id
            };
        }
    }
}
