/*
 * Checks an offer's edit DTO before saving and returns each problem found as a message tied to a
 * property name, instead of stopping at the first one. Name, code and date range are checked
 * independently, and an empty list means the offer passed.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Offers;

using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

public class ValidateOfferHandler : AutoCommitMessageHandler<ValidateOfferRequest>
{
    private readonly IOfferRepository repository;

    public ValidateOfferHandler(IOfferRepository repository)
    {

        this.repository = repository;
    }

    protected override AbstractMessage Process(ValidateOfferRequest request)
    {
        var messages = new List<NotificationMessageDTO>();

        // The duplicate check runs only when a name is present, so a blank name reports one
        // message, not two.
        if (string.IsNullOrEmpty(request.Data.Name.DefaultValue))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAME_CANNOT_BE_EMPTY) });
        }
        else if (this.NameIsDuplicated(request))
        {
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAME_MUST_BE_UNIQUE) });
            }
        }

        if (string.IsNullOrEmpty(request.Data.Code))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Code", MessageText = Localize.Text(Msg.MSG_CODE_CANNOT_BE_EMPTY) });
        }

        // Only a start after the end is rejected; equal dates pass. The message is attached to To.
        if (request.Data.From > request.Data.To)
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "To", MessageText = Localize.Text(Msg.MSG_INVALID_DATE_RANGE) });
        }
        
        return new ValidateOfferResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
    }

    private bool NameIsDuplicated(ValidateOfferRequest request)
    {
        var offers = repository.FindAll();

        // Names are trimmed and compared case-insensitively with the invariant culture, so "
        // Summer " matches "summer". The offer with the same id is skipped, so an edited offer
        // does not clash with itself.
        return offers.Any(x => x.Id != request.Data.Id && string.Equals(x.Name.Trim(), request.Data.Name.DefaultValue.Trim(), StringComparison.InvariantCultureIgnoreCase));
    }
}
