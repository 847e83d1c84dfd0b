/*
 * Validates a price list's default name before saving and reports problems as notifications on the
 * Name property. All stored price lists are read inside a transaction that is then rolled back.
 * The comparison is case-insensitive and ignores surrounding whitespace. The list's own Id is
 * excluded, so a list can keep its current name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class ValidatePriceListHandler : AbstractMessageHandler<ValidatePriceListRequest>
  {
    private readonly IPriceListRepository priceListRepository;

    public ValidatePriceListHandler(IPriceListRepository priceListRepository)
    {
      this.priceListRepository = priceListRepository;
    }
        
    /// <summary>
    /// Checks that the default name is neither blank nor already used by another price list; the
    /// transaction is only read from and rolled back.
    /// </summary>
    public override AbstractMessage Handle(ValidatePriceListRequest message)
    {
      using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
      {
        PriceListForEditionDTO dto = message.Data;

        List<NotificationMessageDTO> notifications = new List<NotificationMessageDTO>();

        // All lists are loaded up front, even when the name turns out blank and the uniqueness
        // check never runs.
        var allPriceLists = priceListRepository.FindAll();

        if (string.IsNullOrEmpty(dto.Name.DefaultValue.Trim()))
        {
          notifications.Add(new NotificationMessageDTO
            {
              PropertyName = "Name",
              MessageText = Localize.Text(Msg.MSG_PRICE_LIST_NAME_SHOULD_NOT_BE_EMPTY)
            });
        }
        else if (allPriceLists.Any(n => n.Name.ToLower() == dto.Name.DefaultValue.Trim().ToLower() && n.Id != dto.Id))
        {
          // For example, editing Id 5 to " Lunch " fails only if a list whose Id is not 5 is named
          // "lunch" in any letter case.
          notifications.Add(new NotificationMessageDTO
            {
              PropertyName = "Name",
              MessageText = Localize.Text(Msg.MSG_PRICE_LIST_NAME_SHOULD_BE_UNIQUE)
            });
        }

        // At most one notification can be added, because the blank and duplicate checks are
        // exclusive. An empty array means the name passed.
        ValidatePriceListResponse res = new ValidatePriceListResponse { Notification = new NotificationDTO { Messages = notifications.ToArray() } };

        tx.Rollback();

        return res;
      }
    }
  }
}
