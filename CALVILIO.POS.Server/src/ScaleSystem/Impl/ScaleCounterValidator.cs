/*
 * Checks a scale counter being created or edited and returns every problem found as localized
 * messages tied to the offending property, rather than stopping at the first. Validate loads all
 * stored counters and the server settings once, then runs the checks in a fixed order, each adding
 * to one shared list. Name, workplace, category and price list rules are fixed here. Counter
 * number, key and scale-count rules come from subclasses through the abstract hooks, which get the
 * same list and the preloaded counters. An empty message array means the data passed.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public abstract class ScaleCounterValidator : IScaleCounterValidator
    {
        private readonly IScaleCounterRepository scaleCounterRepository;
        private readonly ILicenseManager licenseManager;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ScaleCounterValidator(IScaleCounterRepository scaleCounterRepository, ILicenseManager licenseManager, IObjectPersister<ServerSettings> settingsStore)
        {
            this.scaleCounterRepository = scaleCounterRepository;
            this.licenseManager = licenseManager;
            this.settingsStore = settingsStore;
        }

        public NotificationDTO Validate(ScaleCounterForEditionDTO data)
        {
            var messages = new List<NotificationMessageDTO>();
            
            // Loaded once and handed to every check that needs it, so the name and number checks
            // see the same snapshot.
            var scaleCounters = this.scaleCounterRepository.FindAll();

            var serverSettings = this.settingsStore.Load();

            this.ValidateCounterName(data, messages, scaleCounters);
            this.ValidateWorkplace(data, messages);            
            this.ValidateCounterNumber(data, messages, scaleCounters);
            // Trial installations pass int.MaxValue as the license total, so the subclass count
            // check has no practical ceiling. Otherwise the limit is the number of licenses
            // registered for the scale module.
            this.ValidateScaleCount(data, messages, scaleCounters, serverSettings.InstallationType == InstallationType.Trial? int.MaxValue: this.licenseManager.GetTotalLicenses("ScaleSystem"));
            this.ValidateScaleKeys(data, messages);
            this.ValidateCategory(data, messages);
            this.ValidatePriceList(data, messages);

            return new NotificationDTO { Messages = messages.ToArray() };
        }

        private void ValidateCounterName(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters)
        {
            // A blank or whitespace-only name ends the check here, so it never also gets a
            // uniqueness message; e.g. "  " trims to empty and yields only the empty-name message.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = nameof(ScaleCounterForEditionDTO.Name), MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_NAME_CANNOT_BE_EMPTY) });
                return;
            }

            // The trimmed input is compared to stored names as they are, and the counter with the
            // same Id is skipped so an unchanged name passes; e.g. editing Id 3 as " Deli " beside
            // stored Id 3 "Deli" passes, while Id 5 with that name fails.
            if (scaleCounters.Any(n => n.Name == dto.Name.Trim() && n.Id != dto.Id))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = nameof(ScaleCounterForEditionDTO.Name), MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_NAME_MUST_BE_UNIQUE, dto.Name.Trim()) });
            }
        }

        private void ValidateWorkplace(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages)
        {
            // A missing reference and an Id of 0 both count as not chosen; the category and price
            // list checks follow the same rule.
            if (dto.Workplace == null || dto.Workplace.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = nameof(ScaleCounterForEditionDTO.Workplace), MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_WORKPLACE_CANNOT_BE_EMPTY) });
            }
        }

        private void ValidatePriceList(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages)
        {
            if (dto.PriceList == null || dto.PriceList.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = nameof(ScaleCounterForEditionDTO.PriceList), MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_PRICE_LIST_IS_NOT_ESTABLISHED) });
            }
        }

        private void ValidateCategory(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages)
        {
            if (dto.Category == null || dto.Category.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = nameof(ScaleCounterForEditionDTO.Category), MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_CATEGORY_IS_NOT_ESTABLISHED) });
            }
        }

        /// <summary>
        /// Subclass hooks add to messages instead of throwing, like the checks above.
        /// </summary>
        protected abstract void ValidateCounterNumber(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters);
        protected abstract void ValidateScaleKeys(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages);
        protected abstract void ValidateScaleCount(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> saleCounters, int registeredLicenses);
    }
}
