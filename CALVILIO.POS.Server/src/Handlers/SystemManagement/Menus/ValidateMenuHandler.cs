/*
 * Validates a menu being edited and collects every problem found as a notification message. Each
 * message is tied to the DTO property the client should highlight. Process runs nine independent
 * checks in a fixed order, and that order sets the order of the messages. The checks cover name,
 * presentation texts, barcodes, PLU, style, groups, direct-sale use, VAT and categories.
 * Uniqueness checks look up products through IProductLoader and ignore a match whose Id equals the
 * menu's own.
 */
using System.Text.RegularExpressions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Server.Handlers.Common;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus
{
    public class ValidateMenuHandler : AutoCommitMessageHandler<ValidateMenuRequest>
    {
        private readonly IProductLoader productLoader;

        public ValidateMenuHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        /// <summary>
        /// Every validator is a yield iterator, and AddRange enumerates each one at once. All
        /// lookups therefore happen inside this call. Later checks still run when earlier ones have
        /// already produced messages.
        /// </summary>
        protected override AbstractMessage Process(ValidateMenuRequest request)
        {
            var messages = new List<NotificationMessageDTO>();

            messages.AddRange(ValidateName(request.Data));
            messages.AddRange(ValidatePresentationText(request.Data));
            messages.AddRange(ValidateBarcodes(request.Data));
            messages.AddRange(ValidatePLU(request.Data));
            messages.AddRange(ValidateStyle(request.Data));
            messages.AddRange(ValidateGroups(request.Data));
            messages.AddRange(ValidateUseAsDirectSale(request.Data));
            messages.AddRange(ValidateVat(request.Data));
            messages.AddRange(ValidateCategories(request.Data));

            return new ValidateMenuResponse
            {
                Notification = new NotificationDTO { Messages = messages.ToArray() }
            };
        }

        private IEnumerable<NotificationMessageDTO> ValidatePresentationText(MenuForEditionDTO menu)
        {
            // These texts are tested as stored, without trimming, so a value of only spaces passes
            // here.
            if (string.IsNullOrEmpty(menu.DocumentText.DefaultValue))
                yield return Message(nameof(menu.DocumentText), Localize.Text(Res.Msg.MSG_SALE_FORMAT_DOCUMENT_TEXT_CANNOT_BE_EMTY));

            if (string.IsNullOrEmpty(menu.PreparationText.DefaultValue))
                yield return Message(nameof(menu.PreparationText), Localize.Text(Res.Msg.MSG_SALE_FORMAT_PREPARATION_TEXT_CANNOT_BE_EMTY));
        }

        private static IEnumerable<NotificationMessageDTO> ValidateUseAsDirectSale(MenuForEditionDTO menu)
        {
            if (menu.UseAsDirectSale && !menu.SaleableAsMain)
                yield return Message(nameof(menu.UseAsDirectSale), Localize.Text(Res.Msg.MSG_MENU_USE_FOR_DIRECT_SALE_REQUIRES_SALEABLE_AS_MAIN));
        }

        private static IEnumerable<NotificationMessageDTO> ValidateVat(MenuForEditionDTO menu)
        {
            // A null VAT reference and a VAT with Id 0 are both treated as unassigned.
            if (menu.Vat == null || menu.Vat.Id == 0)
                yield return Message(nameof(menu.Vat), Localize.Text(Res.Msg.MSG_MENU_VAT_SHOULD_BE_ASSIGNED));
        }

        private static IEnumerable<NotificationMessageDTO> ValidateGroups(MenuForEditionDTO menu)
        {
            // With zero groups, only this message appears, because grouping an empty array gives
            // no duplicates. Names are trimmed before comparing. Groups named "Drinks" and "
            // Drinks " count as repeated and give one message, however many pairs there are.
            if (menu.Groups.Length == 0)
                yield return Message(nameof(menu.Groups), Localize.Text(Res.Msg.MSG_MENU_MUST_HAVE_AT_LEAST_ONE_GROUP));

            var repeatedGroupNames = menu.Groups.GroupBy(x => x.Name.DefaultValue.Trim()).Any(x => x.Count() > 1);
            if (repeatedGroupNames)
                yield return Message(nameof(menu.Groups), Localize.Text(Res.Msg.MSG_MENU_GROUPS_MUST_HAVE_DIFFERENT_NAMES));
        }

        private static IEnumerable<NotificationMessageDTO> ValidateCategories(MenuForEditionDTO menu)
        {
            // Finds groups whose category Id is missing from ExistingCategories. Any such group
            // produces a localized header message followed by one message per missing category.
            // Those follow-up messages use the raw category name as their text. Two groups sharing
            // a missing category list its name twice.
            var deletedCategories = menu.Groups
                .Where(x => menu.ExistingCategories.All(c => c.Id != x.ItemsCategory.Id))
                .Select(z => z.ItemsCategory.Name);

            if (deletedCategories.Count() != 0)
            {
                yield return Message(nameof(menu.Groups), Localize.Text(Res.Msg.MSG_MENU_ALL_CATEGORIES_MUST_EXISTS));
                foreach (var category in deletedCategories)
                {
                    yield return Message(nameof(menu.Groups), category);
                }
            }
        }

        private static IEnumerable<NotificationMessageDTO> ValidateStyle(MenuForEditionDTO menu)
        {
            // A null text is treated as empty. The property path is written as a literal because
            // nameof would give only "Text" for a nested member.
            if (string.IsNullOrEmpty((menu.Style.Text.DefaultValue ?? "").Trim()))
                yield return Message("Style.Text", Localize.Text(Res.Msg.MSG_STYLE_TEXT_SHOULD_NOT_BE_EMPTY));
        }

        private IEnumerable<NotificationMessageDTO> ValidatePLU(MenuForEditionDTO menu)
        {
            var plu = (menu.PriceLookUpCode ?? "").Trim();
            if (string.IsNullOrEmpty(plu)) yield break;

            // A non-numeric PLU such as "12A" gets its message, and the uniqueness lookup still
            // runs. One code can therefore produce both messages. In .NET, \d matches any Unicode
            // decimal digit, not only 0 to 9.
            if (!Regex.IsMatch(plu, @"^\d+$"))
                yield return Message(nameof(menu.PriceLookUpCode), Localize.Text(Res.Msg.MSG_PRODUCT_OR_MENU_PLU_SHOULD_BE_NUMERIC));

            var productWithSameName = productLoader.FindByPriceLookUpCode(plu);
            if (productWithSameName != null && productWithSameName.Id != menu.Id)
                yield return Message(nameof(menu.PriceLookUpCode), Localize.Text(Res.Msg.MSG_PRODUCT_OR_MENU_PLU_SHOULD_BE_UNIQUE, productWithSameName.Name));
        }

        private IEnumerable<NotificationMessageDTO> ValidateBarcodes(MenuForEditionDTO menu)
        {
            // Each barcode is looked up separately. A message names both the barcode and the other
            // product that holds it, and one message is produced for each clashing barcode.
            if (menu.Barcodes.Length == 0) yield break;

            foreach (var barcode in menu.Barcodes)
            {
                var productWithSameBarcode = productLoader.FindByBarcode(barcode);
                if (productWithSameBarcode != null && productWithSameBarcode.Id != menu.Id)
                    yield return Message(nameof(menu.Barcodes), Localize.Text(Res.Msg.MSG_PRODUCT_BARCODE_SHOULD_NOT_BE_CONTAINED_IN_OTHER_PRODUCTS, barcode, productWithSameBarcode.Name));
            }
        }

        private IEnumerable<NotificationMessageDTO> ValidateName(MenuForEditionDTO menu)
        {
            var name = (menu.Name.DefaultValue ?? "").Trim();
            if (string.IsNullOrEmpty(name))
                yield return Message(nameof(menu.Name), Localize.Text(Res.Msg.MSG_MENU_NAME_SHOULD_NOT_BE_EMPTY));

            // The lookup uses the trimmed name, so surrounding spaces do not hide a clash with
            // another product's name.
            var productWithSameName = productLoader.FindByName(name);
            if (productWithSameName != null && productWithSameName.Id != menu.Id)
                yield return Message(nameof(menu.Name), Localize.Text(Res.Msg.MSG_PRODUCT_OR_MENU_NAME_SHOULD_BE_UNIQUE));
        }

        /// <summary>
        /// Builds one notification that pairs a property path with already-localized or raw text.
        /// </summary>
        private static NotificationMessageDTO Message(string property, string text)
        {
            return new NotificationMessageDTO
            {
                PropertyName = property,
                MessageText = text
            };
        }
    }
}
