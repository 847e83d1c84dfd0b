/*
 * Maps a preparation order for the editing screen. Unlike the plain and list mappers, it carries
 * all three workflow flags, including OnPendingPreparationStartCooking. The name is loaded through
 * the translatable string DAO under a key built from the order id, with the stored name passed
 * alongside it.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PreparationOrderToPreparationOrderForEditionDTOMapper: IMapper<PreparationOrder, PreparationOrderForEditionDTO>
    {
        private readonly ITranslatableStringDAO translatableStringDAO;

        public PreparationOrderToPreparationOrderForEditionDTOMapper(ITranslatableStringDAO translatableStringDAO)
        {
            this.translatableStringDAO = translatableStringDAO;
        }


        public PreparationOrderForEditionDTO Map(PreparationOrder source)
        {
            return new PreparationOrderForEditionDTO
                       {
                           Id = source.Id,
                           Name = translatableStringDAO.Load(DBTranslationKeys.PreparationOrderName(source.Id), source.Name),
                           Priority = source.Priority,
                           CanBeRequested = source.CanBeRequested,
                           OnRequestedStartPreparation = source.OnRequestedStartPreparation,
                           OnPendingPreparationStartCooking = source.OnPendingPreparationStartCooking,
                       };
        }
    }
}
