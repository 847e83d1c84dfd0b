/*
 * Validates the edit form of a SmartMenu workplace group settings record and returns every problem
 * it finds as localized notification messages keyed by property path. The handler loads all stored
 * group settings and passes them, with the workplace lookup, to the static Validate. Validate can
 * also be called directly with in-memory data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings
{
    public class ValidateSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository, IWorkplaceRepository workplaceRepository) : AutoCommitMessageHandler<ValidateEditSmartMenuWorkplaceGroupSettingsRequest>
    {
        private readonly ISmartMenuWorkplaceGroupSettingsRepository repository = repository;
        private readonly IWorkplaceRepository workplaceRepository = workplaceRepository;

        protected override Bus.Common.Messages.AbstractMessage Process(ValidateEditSmartMenuWorkplaceGroupSettingsRequest request)
        {
            return new ValidateEditSmartMenuWorkplaceGroupSettingsResopnse
            {
                Notification = Validate(request.Data, repository.FindAll().ToArray(), workplaceRepository.FindByGlobalId)
            };
        }

        /// <summary>
        /// Checks run in a fixed order and never stop early, so one input can produce several
        /// messages, including two for Name. An input with no problems yields an empty Messages
        /// array.
        /// </summary>
        public static NotificationDTO Validate(SmartMenuWorkplaceGroupSettingsForEditionDTO data, Domain.Restaurant.SmartMenuWorkplaceGroupSettings[] all, Func<string, Workplace> findWorkplaceByGlobalId)
        {
            List<NotificationMessageDTO> messages = [];

            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAME_CANNOT_BE_EMPTY) });
            }

            // Names are compared without regard to case, with only the input trimmed. The record's
            // own Id is excluded so that resaving an unchanged name is not a duplicate. For
            // example, a stored "Bar" with Id 3 and an input " bar " with Id 7 is reported.
            if (all.Any(x => x.Name.ToLower() == data.Name.Trim().ToLower() && data.Id != x.Id))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_SMART_MENU_GROUP_SETTINGS_NAME_DUPLICATED, data.Name) });
            }

            // An Id of 0 is treated as no base digital menu chosen.
            if (data.BaseDigitalMenu.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "BaseDigitalMenu", MessageText = Localize.Text(Msg.MSG_SMART_MENU_GROUP_SETTINGS_BASE_DIGITAL_MENU) });
            }

            // Holds the workplace Ids seen in earlier rows, so that a repeat in a later row is
            // flagged.
            var selectedWorkplaceIds = new List<int>();

            for (var i = 0; i < data.Settings.Length; i++)
            {
                var settings = data.Settings[i];
                var workplace = settings.Workplace;
                var digitalMenu = settings.DigitalMenu;

                if (workplace.Id == 0)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = $"Settings[{i}].Workplace", MessageText = Localize.Text(Msg.MSG_SMART_MENU_GROUP_SETTINGS_WORKPLACE_MUST_BE_SELECTED) });
                }

                if (digitalMenu.Id == 0)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = $"Settings[{i}].DigitalMenu", MessageText = Localize.Text(Msg.MSG_SMART_MENU_GROUP_SETTINGS_DIGITAL_MENU_MUST_BE_SELECTED) });
                }

                // Rows with no workplace selected (Id 0) are not tracked, so several empty rows
                // get only the must-be-selected message. For example, rows with workplace Ids 5, 0
                // and 5 give row 1 the selection message and row 2 the duplicate message, while
                // row 0 passes.
                if (workplace.Id != 0)
                {
                    if (!selectedWorkplaceIds.Contains(workplace.Id))
                    {
                        selectedWorkplaceIds.Add(workplace.Id);
                    }
                    else
                    {
                        messages.Add(new NotificationMessageDTO { PropertyName = $"Settings[{i}].Workplace", MessageText = Localize.Text(Msg.MSG_SMART_MENU_GROUP_SETTINGS_WORKPLACE_DUPLICATED, workplace.Name) });
                    }
                }
            }

            return new NotificationDTO
            {
                Messages = [.. messages],
            };
        }
    }
}
