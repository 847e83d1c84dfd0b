/*
 * Validates an action display profile and returns every problem found as a notification message,
 * rather than stopping at the first. The name is trimmed in place, then checked for emptiness and,
 * if present, for a case-insensitive clash with other stored profiles. Restaurant profiles must
 * include one of two exit actions, and fast-food profiles need 1 to 5 ticket lines.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class ValidateActionDisplayProfileHandler : AutoCommitMessageHandler<ValidateActionDisplayProfileRequest>
{
    private readonly IActionDisplayProfileRepository repository;
    public ValidateActionDisplayProfileHandler(IActionDisplayProfileRepository repository)
    {
        this.repository = repository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(ValidateActionDisplayProfileRequest request)
    {
        var roles = repository.FindAll();
        var messages = new List<NotificationMessageDTO>();

        // Trimming writes back into the request, so the uniqueness check and any later use of the
        // same DTO see the trimmed name. A null name becomes empty and fails the next check.
        request.Data.Name = (request.Data.Name ?? "").Trim();

        if (string.IsNullOrEmpty(request.Data.Name))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Name",
                MessageText = Localize.Text(Res.Msg.MSG_ACTION_DISPLAY_PROFILE_NAME_CANNOT_BE_EMPTY)
            });
        }
        else if (roles.Any(x => x.Id != request.Data.Id &&
                        string.Compare(x.Name, request.Data.Name, System.StringComparison.CurrentCultureIgnoreCase) == 0))
        {
            // Reached only for a non-empty name that matches another profile under current-culture
            // case-insensitive comparison. The profile's own id is excluded, so re-saving it
            // unchanged passes.
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Name",
                MessageText = Localize.Text(Res.Msg.MSG_ACTION_DISPLAY_PROFILE_NAME_MUST_BE_UNIQUE)
            });
        }

        if (request.Data.Type == PosType.Restaurant)
        {
            if (!ContainExitButton(request.Data))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_ACTION_DISPLAY_PROFILE_QUICK_BUTTONS_MUST_HAVE_AN_EXIT_BUTTON)
                });
            }
        }
        if (request.Data.Type == PosType.FastFood)
        {
            // Both limits are inclusive: 1 and 5 pass, while 0 or 6 fail.
            if (request.Data.NumberOfTicketLines < 1 || request.Data.NumberOfTicketLines > 5)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "NumberOfTicketLines",
                    MessageText = Localize.Text(Res.Msg.MSG_ACTION_DISPLAY_PROFILE_NUMBER_OF_TICKET_LINES_MUST_BE_BETWEEN_1_AND_5)
                });
            }
        }
        return new ValidateActionDisplayProfileResponse
        {
            Notification = new NotificationDTO
            {
                Messages = messages.ToArray()
            }
        };
    }

    /// <summary>
    /// True when either of the two fixed action ids appears in the quick actions or the common
    /// actions.
    /// </summary>
    private bool ContainExitButton(ActionDisplayProfileForEditionDTO data) =>
        data.QuickActions.Contains(Guid.Parse("{D0A15D1B-76E7-4D0D-A634-F05E9D742900}")) ||
        data.QuickActions.Contains(Guid.Parse("{6BD07A93-79F9-4d78-A82B-1A6009543E79}")) ||
        data.CommonActions.Contains(Guid.Parse("{D0A15D1B-76E7-4D0D-A634-F05E9D742900}")) ||
        data.CommonActions.Contains(Guid.Parse("{6BD07A93-79F9-4d78-A82B-1A6009543E79}"));
}
