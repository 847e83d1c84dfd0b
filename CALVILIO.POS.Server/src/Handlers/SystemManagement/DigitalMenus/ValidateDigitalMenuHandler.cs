/*
 * Checks a digital menu edit and returns every problem found as notification messages keyed by
 * property name, rather than stopping at the first. An empty message array means the data passed.
 * The rules are: a non-empty, unique name; a main price list; at least one category; and no price
 * list repeated across the three price list slots. Nothing is written.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class ValidateDigitalMenuHandler : AutoCommitMessageHandler<ValidateDigitalMenuRequest>
    {
        private readonly IDigitalMenuRepository repository;

        public ValidateDigitalMenuHandler(IDigitalMenuRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateDigitalMenuRequest request)
        {
            var data = request.Data;
            var messages = new List<NotificationMessageDTO>();
            var menus = this.repository.FindAll();
            // A name of only spaces counts as empty. The uniqueness check runs only when the name
            // is present, so Name gets at most one message.
            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY) });
            }
            else if (menus.Any(n => n.Name.ToLower() == data.Name.Trim().ToLower() && n.Id != data.Id))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE) });
            }
            // An Id of 0 means no price list was chosen. The check below uses the same rule to
            // leave empty slots out.
            if (data.PriceList.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "PriceList", MessageText = Localize.Text(Res.Msg.MSG_PRICE_LISTS_MUST_BE_SELECTED) });
            }
            if (!data.Categories.Any())
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Categories", MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_CATEGORY_MUST_BE_SELECTED) });
            }
            // Example: PriceList 5, AdditionalPriceList1 5, AdditionalPriceList2 0. The 0 slot is
            // dropped, and group 5 has two entries, so PriceList and AdditionalPriceList1 each get
            // the duplicate message. If all three are 5, all three are flagged.
            new[] {
                new { Property = "PriceList", PriceList = data.PriceList },
                new { Property = "AdditionalPriceList1", PriceList = data.AdditionalPriceList1 },
                new { Property = "AdditionalPriceList2", PriceList = data.AdditionalPriceList2 }
            }
            .Where(x => x.PriceList.Id != 0)
            .GroupBy(x => x.PriceList.Id)
            .Where(x => x.Count() > 1)
            .SelectMany(x => x.Select(y => y.Property))
            .ToArray()
            .Each(property => messages.Add(new NotificationMessageDTO { PropertyName = property, MessageText = Localize.Text(Res.Msg.MSG_SMART_MENU_DUPLICATED_PRICE_LISTS) }));

            // Messages are added in check order: name, main price list, categories, then duplicate
            // price lists.
            return new ValidateDigitalMenuResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
        }
    }
}
