/*
 * Turns a line cancellation reason into the data for its editing form. Id, priority and the two
 * flags are copied as they are, while the text is read through the translation store.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// The text is sent in its translated form, keyed by the reason's Id, with the stored text as
    /// the second value.
    /// </summary>
    public class LineCancellationReasonToLineCancellationReasonForEditionDTO : IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO>
    {
        /// <summary>
        /// Translation store that Map reads the reason's text from.
        /// </summary>
        private readonly ITranslatableStringDAO translatableStringDAO;

        public LineCancellationReasonToLineCancellationReasonForEditionDTO(ITranslatableStringDAO translatableStringDAO)
        {
            this.translatableStringDAO = translatableStringDAO;
        }

        public LineCancellationReasonForEditionDTO Map(LineCancellationReason source)
        {
            var dto = new LineCancellationReasonForEditionDTO()
            {
                Id = source.Id,
                Priority = source.Priority,
                GenerateLoss = source.GenerateLoss,
                PrintInKitckenPrinter = source.PrintInKitckenPrinter,
                Text = translatableStringDAO.Load(DBTranslationKeys.LineCancellationReasonText(source.Id), source.Text),
            };

            return dto;
        }
    }
}
