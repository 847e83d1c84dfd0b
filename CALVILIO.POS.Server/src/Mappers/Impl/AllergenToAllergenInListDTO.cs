/*
 * Maps an allergen to a list-row DTO with its id, name and image bytes. The image is looked up by
 * ImageId, and a missing image gives an empty byte array; the image id itself is not carried.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AllergenToAllergenInListDTO : IMapper<Allergen, AllergenInListDTO>
    {
        private readonly IImageDAO dao;

        public AllergenToAllergenInListDTO(IImageDAO dao)
        {
            this.dao = dao;
        }

        public AllergenInListDTO Map(Allergen source)
        {
            var image = dao.FindById(source.ImageId);
            return new AllergenInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                ImageContent = image == null ? new byte[0] : image.Content
            };
        }
    }
}
