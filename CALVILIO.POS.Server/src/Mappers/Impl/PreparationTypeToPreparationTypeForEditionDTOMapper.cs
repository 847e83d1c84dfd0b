/*
 * Maps a preparation type for editing. The name is loaded through the translatable string DAO
 * under a key built from the type id, with the stored name passed alongside it. This differs from
 * the plain and list mappers, which copy the name unchanged.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationTypeToPreparationTypeForEditionDTOMapper: IMapper<PreparationType, PreparationTypeForEditionDTO>
    {
        private readonly ITranslatableStringDAO translatableStringDAO;

        public PreparationTypeToPreparationTypeForEditionDTOMapper(ITranslatableStringDAO translatableStringDAO)
        {
            this.translatableStringDAO = translatableStringDAO;
        }


        public PreparationTypeForEditionDTO Map(PreparationType source)
        {
            return new PreparationTypeForEditionDTO
                       {
                           Id = source.Id,
                           Name = translatableStringDAO.Load(DBTranslationKeys.PreparationTypeName(source.Id), source.Name),
                       };
        }
    }
}
