/*
 * Builds the edition DTO for an allergen. The image is fetched by ImageId, with empty content and
 * an empty id when it is absent. The name comes from the translatable string DAO, not straight
 * from the entity.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AllergenToAllergenForEditionDTO : IMapper<Allergen, AllergenForEditionDTO>
    {
        private readonly IImageDAO dao;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public AllergenToAllergenForEditionDTO(IImageDAO dao, ITranslatableStringDAO translatableStringDAO)
        {
            this.dao = dao;
            this.translatableStringDAO = translatableStringDAO;
        }

        public AllergenForEditionDTO Map(Allergen source)
        {
            var image = dao.FindById(source.ImageId);
            return new AllergenForEditionDTO
                       {
                           Id = source.Id,
                           Name = translatableStringDAO.Load(DBTranslationKeys.AllergenName(source.Id), source.Name),
                           ImageContent = image == null ? new byte[0] : image.Content,
                           ImageId = image == null ? Guid.Empty : image.Id
                       };
        }
    }
}
