/*
 * Builds the editing DTO for a size. Its name is loaded from the translatable-string store under a
 * key built from the size's id, and the size's own Name is passed along to that Load call.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SizeToSizeForEditionDTOMapper : IMapper<Size, SizeForEditionDTO>
    {
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SizeToSizeForEditionDTOMapper(ITranslatableStringDAO translatableStringDAO)
        {
            this.translatableStringDAO = translatableStringDAO;
        }

        public SizeForEditionDTO Map(Size source)
        {
            return new SizeForEditionDTO
            {
                Id = source.Id,
                Name = translatableStringDAO.Load(DBTranslationKeys.SizeName(source.Id), source.Name)
            };
        }
    }
}
