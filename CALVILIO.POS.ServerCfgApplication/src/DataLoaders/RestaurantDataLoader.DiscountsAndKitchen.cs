/*
 * Seeds sample restaurant configuration through the shared Session: named discounts and custom
 * action buttons guarded by permissions, images and digital-menu visibility for predefined notes,
 * kitchen printers for each point of sale, and one kitchen display. Each permission is saved
 * before the discount or button that refers to it is created. The printers and the display pick
 * preparation types by list position, the first for the bar and the last for the kitchen.
 * Preparation types, points of sale and sale centres must therefore already be stored before the
 * kitchen methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Creates four discounts, each guarded by its own POS permission. The permission's name is
        /// the localized discount name inserted into a ticket or line permission message, so the
        /// permission and the discount carry matching text.
        /// </summary>
        private void LoadNamedDiscounts()
        {
            var employeePermission = new CustomPermission(
                Localize.Text(Msg.MSG_TICKET_DISCOUNT_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_EMPLOYEE_TICKET_DISCOUNT)),
                CustomPermissionApplicationType.Pos);

            var birthdayPermission = new CustomPermission(
                Localize.Text(Msg.MSG_TICKET_DISCOUNT_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_HAPPY_BIRTHDAY_TICKET_DISCOUNT)),
                CustomPermissionApplicationType.Pos);

            var monthlyProductPermission = new CustomPermission(
                Localize.Text(Msg.MSG_TICKET_LINE_DISCOUNT_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTHLY_PRODUCT_TICKET_LINE_DISCOUNT)),
                CustomPermissionApplicationType.Pos);

            var friendlyProductPermission = new CustomPermission(
                Localize.Text(Msg.MSG_TICKET_LINE_DISCOUNT_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_FRIENDLY_TICKET_LINE_DISCOUNT)),
                CustomPermissionApplicationType.Pos);

            // Permissions are saved first so the discounts below point at permissions that are
            // already persisted.
            Session.SaveAll(new[]
            {
                employeePermission, birthdayPermission, monthlyProductPermission, friendlyProductPermission
            });

            // Ticket discounts use the Ticket type and line discounts use the Line type. All four
            // use Rate mode, and their short codes and amounts are stored exactly as given.
            var employee = new NamedDiscount(Localize.Text(Const.RESTAURANT_DATA_LOADER_EMPLOYEE_TICKET_DISCOUNT), "EMP", 0.50m, employeePermission, NamedDiscountType.Ticket, DiscountMode.Rate);
            var birthday = new NamedDiscount(Localize.Text(Const.RESTAURANT_DATA_LOADER_HAPPY_BIRTHDAY_TICKET_DISCOUNT), "HAPP", 3m, birthdayPermission, NamedDiscountType.Ticket, DiscountMode.Rate);
            var monthlyProduct = new NamedDiscount(Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTHLY_PRODUCT_TICKET_LINE_DISCOUNT), "PMON", 0.50m, monthlyProductPermission, NamedDiscountType.Line, DiscountMode.Rate);
            var friendlyProduct = new NamedDiscount(Localize.Text(Const.RESTAURANT_DATA_LOADER_FRIENDLY_TICKET_LINE_DISCOUNT), "FRIE", 1.5m, friendlyProductPermission, NamedDiscountType.Line, DiscountMode.Rate);

            Session.SaveAll(new[]
            {
                employee, birthday, monthlyProduct, friendlyProduct
            });
        }


        /// <summary>
        /// Follows the same pattern as the discounts: one POS permission per button, saved before
        /// the buttons that reference it.
        /// </summary>
        private void LoadCustomActions()
        {
            var promoPermission = new CustomPermission(
                Localize.Text(Msg.MSG_ACTION_BUTTON_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_CALC_BUTTON)),
                CustomPermissionApplicationType.Pos);

            var wikiPermission = new CustomPermission(
                Localize.Text(Msg.MSG_ACTION_BUTTON_PERMISSION_NAME, Localize.Text(Const.RESTAURANT_DATA_LOADER_WIKIPEDIA_BUTTON)),
                CustomPermissionApplicationType.Pos);

            Session.SaveAll(new[]
            {
                promoPermission, wikiPermission
            });

            // Both icons are decoded from Base64 constants here. A malformed constant throws
            // FormatException after the permissions are saved but before either button is saved.
            var calc = new CustomActionButton(Localize.Text(Const.RESTAURANT_DATA_LOADER_CALC_BUTTON), "calc.exe", Convert.FromBase64String(LIGHT_CALC_ICON), Convert.FromBase64String(DARK_CALC_ICON), false, CustomActionType.External, promoPermission);
            var wiki = new CustomActionButton(Localize.Text(Const.RESTAURANT_DATA_LOADER_WIKIPEDIA_BUTTON), "http://www.wikipedia.com", Convert.FromBase64String(LIGHT_WIKIPEDIA_ICON), Convert.FromBase64String(DARK_WIKIPEDIA_ICON), true, CustomActionType.External, wikiPermission);

            Session.SaveAll(new[]
            {
                calc, wiki
            });
        }

        /// <summary>
        /// Only changes the note objects held in the notes field: each gets an image id from
        /// Images.ForPredefinedNote and is marked to show in the digital menu. Nothing is saved or
        /// flushed in this method.
        /// </summary>
        private void LoadPredefinedNotes()
        {
            notes.NoIce.Style.ImageId = Images.ForPredefinedNote("no_ice");
            notes.NoSalt.Style.ImageId = Images.ForPredefinedNote("no_salt");
            notes.Rare.Style.ImageId = Images.ForPredefinedNote("rare");
            notes.Medium.Style.ImageId = Images.ForPredefinedNote("medium");
            notes.WellDone.Style.ImageId = Images.ForPredefinedNote("well_done");

            notes.NoIce.ShowInDigitalMenu = true;
            notes.NoSalt.ShowInDigitalMenu = true;
            notes.Rare.ShowInDigitalMenu = true;
            notes.Medium.ShowInDigitalMenu = true;
            notes.WellDone.ShowInDigitalMenu = true;
        }

        private void LoadKitchenPrinters()
        {
            IList<PosBase> restaurants = Session.List<PosBase>();
            IList<PreparationType> preparationTypes = Session.List<PreparationType>();

            // Every point of sale gets the same pair of printers, one for the bar and one for the
            // kitchen.
            foreach (PosBase posBase in restaurants)
            {
                // First() and Last() throw InvalidOperationException when no preparation type is
                // stored. With exactly one preparation type, both printers print that same type.
                posBase.SetKitchenPrinters(
                    new KitchenPrinter(Localize.Text(Const.DEFAULT_DATA_LOADER_BAR_PRINTER), "PR80", preparationTypes.First().AsArray()),
                    new KitchenPrinter(Localize.Text(Const.DEFAULT_DATA_LOADER_KITCHEN_PRINTER), "PR80", preparationTypes.Last().AsArray()));
            }

            // The printers are attached to entities loaded from the session rather than saved
            // individually, so this flush is what writes them.
            Session.Flush();
        }

        /// <summary>
        /// One kitchen screen, showing the orders of every sale centre for the kitchen
        /// preparation type (the last one, as for the kitchen printer). Sale centres must be saved.
        /// </summary>
        private void LoadKitchenDisplays()
        {
            var display = new KitchenDisplay(Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_KITCHEN), KitchenDisplayType.Restaurant);
            display.SetSaleCenters(GetAll<SaleCenter>(saleCenters));
            // Last() throws InvalidOperationException when no preparation type is stored.
            display.SetPreparationTypes(Session.List<PreparationType>().Last());
            Session.Save(display);
        }
    }
}
