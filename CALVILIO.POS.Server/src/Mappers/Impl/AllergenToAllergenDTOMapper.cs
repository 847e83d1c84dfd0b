/*
 * Maps an allergen to its DTO and loads the image through the image DAO by ImageId. When no image
 * is found, the DTO gets an empty byte array and an empty id instead of null.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AllergenToAllergenDTOMapper : IMapper<Allergen, AllergenDTO>
    {
        private readonly IImageDAO dao;

        public AllergenToAllergenDTOMapper(IImageDAO dao)
        {
            this.dao = dao;
        }

        public AllergenDTO Map(Allergen source)
        {
            var image = dao.FindById(source.ImageId);
            return new AllergenDTO
                       {
                           Name = source.Name,
                           ImageContent =  image == null ? new byte[0] : image.Content,
                           ImageId = image == null ? Guid.Empty : image.Id

                       };
        }
    }
}
