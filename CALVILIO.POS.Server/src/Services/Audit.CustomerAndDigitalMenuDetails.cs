/*
 * Builds the multi-line text written to the audit trail when customers, digital menus, families,
 * rewards, payment methods, smart menu order settings or line cancellation reasons are recorded.
 * Each Details overload reads its object and appends one line per field in a fixed order. Labels
 * come from Localize.Text in DEFAULT_LANGUAGE_CODE, and booleans and nested values go through the
 * String helpers. Nested entries are indented with tabs. The methods keep no state, and some reuse
 * other Details overloads for nested parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Services;

public static partial class Audit
{
    /// <summary>
    /// Returns the customer's fields in a fixed order, then the delivery addresses, then the price
    /// list line. The result always ends with exactly one price list line, either naming the list
    /// or saying there is none.
    /// </summary>
    public static string Details(Customer customer)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID,           customer.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_FISCAL_NAME,  customer.FiscalName))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_BUSINESS_NAME,customer.BusinessName))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_COUNTRY_CODE, customer.CountryCode))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CIF,          customer.Cif))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CARD,         customer.CardNumber))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CONTACT,      customer.ContactPerson))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PHONE,        customer.Telephone))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DISCOUNT,     customer.DiscountRate * 100))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_APPLY_SURCHARGE, String(customer.ApplySurcharge)))
            .AppendLine(Details(customer.Address))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EMAILING,         String(customer.SendMailing)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EMAIL,            customer.Email))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER_NOTES,   customer.Notes))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER_SHOW_NOTES, String(customer.ShowNotes)));

        // The heading is written only when at least one delivery address exists, so a customer
        // with none gets no empty heading.
        if (customer.DeliveryAddresses.Any())
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DELIVERY_ADDRESSES));

            foreach (var address in customer.DeliveryAddresses)
            {
                // One tab sets each address apart from the customer's own fields.
                builder.Append("\t").AppendLine(String(address));
            }
        }

        // Exactly one of the two branches runs, so readers of the audit text can always find a
        // price list line.
        if (customer.PriceList != null)
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER_PRICELIST, String(customer.PriceList)));
        }
        else
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER_NO_PRICELIST));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns the menu's identity, price list name and colour name, then its categories. PriceList
    /// and Color are read through .Name.
    /// </summary>
    public static string Details(DigitalMenu menu)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID,          menu.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME,        menu.Name))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DESCRIPTION, menu.Description))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRICE_LIST,  menu.PriceList.Name))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_COLOR,        menu.Color.Name));

        // Category names are joined onto a single line, e.g. "Drinks, Desserts". The line is left
        // out when the menu has no categories.
        if (menu.Categories.Any())
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CATEGORIES,
                                             string.Join(", ", menu.Categories.Select(x => x.Name))));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Lists the family's settings together with the products passed in, which are not necessarily
    /// all the family's products. Several labels use AppendFormat with the localized text as the
    /// format string, so those templates carry a {0} slot that the trailing argument fills. Each
    /// AppendFormat is followed by AppendLine() to end its line.
    /// </summary>
    public static string Details(Family family, IEnumerable<ProductBase> newProducts)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, family.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, family.Name))
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(family.ValidForAllPosGroups)).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SHOW_IN_POS), String(family.ShowInPos)).AppendLine();
            
        // MajorGroup.Null marks "no major group", and in that case the line is skipped.
        if (family.MajorGroup != MajorGroup.Null)
        {
            builder.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MAJOR_GROUP), String(family.MajorGroup)).AppendLine();
        }

        // The sequence is enumerated twice, once here for the count and once in the loop below for
        // the listing.
        builder.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRODUCTS), newProducts.Count()).AppendLine();
        
        foreach (var product in newProducts)
        {
            builder.Append("\t").AppendLine(String(product));
        }

        // Specific POS groups only matter when the family is not valid for all of them, so the
        // list appears only then.
        if (!family.ValidForAllPosGroups)
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_POS_GROUPS));

            foreach (var vpg in family.ValidPosGroups)
            {
                builder.Append("\t").AppendLine(String(vpg));
            }
        }
        
        return builder.ToString();
    }

    /// <summary>
    /// Each reward is written as "- Name (Description)". An empty array gives an empty string.
    /// </summary>
    public static string Details(RewardDTO[] rewards)
    {
        var builder = new StringBuilder();

        foreach (var reward in rewards)
        {
            builder.AppendFormat("- {0} ({1})", reward.Name, reward.Description);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Lists the payment method's id, name and seven behaviour flags, with each flag rendered
    /// through the String helper.
    /// </summary>
    public static string Details(PaymentMethod method)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, method.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, method.Name))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_GIVE_CHANGE, String(method.GiveChange)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_INCLUDE_BALANCE, String(method.IncludeInBalance)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_OPEN_CASH_DRAWER, String(method.OpenCashDrawer)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_REGISTER_TIP, String(method.RegisterTip)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ALLOW_OVERPAID, String(method.AllowOverPaid)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_FOR_REFUND, String(method.IsValidForRefund)))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_REFUND_VOUCHER, String(method.IsRefundVoucher)));

        return builder.ToString();
    }

    /// <summary>
    /// Writes the six fields every settings type shares, then adds blocks that depend on Type.
    /// TakeAway and Delivery each get their own block, and both then get the shared take-out block.
    /// Any other type produces only the six common lines. Type-specific values are read by viewing
    /// the same object through As&lt;T&gt;() with the matching settings class.
    /// </summary>
    public static string Details(SmartMenuOrderSettings settings)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, settings.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, settings.Name))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TYPE, settings.Type.GetDescription()))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_POS, settings.PosId))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_USER, settings.UserId))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PAYMENT_METHOD, settings.PaymentMethodId));

        // Take-away has one delivery time and minimum amount for the whole store, read from the
        // TakeAwaySettings view.
        if (settings.Type == SmartMenuOrderSettingsType.TakeAway)
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DELIVERY_TIME, String(settings.As<TakeAwaySettings>().DeliveryTime)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MIN_ORDER_AMOUNT, settings.As<TakeAwaySettings>().MinOrderAmount));
        }

        // Delivery keeps the delivery time, minimum amount and shipping values per area, so each
        // area is listed with its own values.
        if (settings.Type == SmartMenuOrderSettingsType.Delivery)
        {
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DELIVERY_AREAS));

            foreach (var area in settings.As<DeliverySettings>().Areas)
            {
                // Indentation shows the nesting: the area name gets one tab, its values two tabs,
                // and its coordinates three tabs.
                builder.Append("\t").AppendLine(area.Name);
                builder.Append("\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DELIVERY_TIME, String(area.DeliveryTime)));
                builder.Append("\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MIN_ORDER_AMOUNT, area.MinOrderAmount));
                builder.Append("\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SHIPPING_COST, area.ShippingCost));
                builder.Append("\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SHIIPING_FORMAT, area.ShippingSaleFormatId));
                builder.Append("\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SMART_MENU_DELIVERY_AREA_COORDINATES));

                foreach (var c in area.Coordinates)
                {
                    // Both latitude and longitude go into the one MSG_COORDINATE template, one
                    // line per point of the area.
                    builder.Append("\t\t\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_COORDINATE, c.Latitude, c.Longitude));
                }
            }
        }

        // Delivery and TakeAway both read the same TakeOutSettings view here, so this block is
        // added after whichever type block ran above.
        if (settings.Type.IsIn(SmartMenuOrderSettingsType.Delivery, SmartMenuOrderSettingsType.TakeAway))
        {
            // The email account text goes through SanitizeFormatText before it reaches
            // Localize.Text. InvoicedOrderStatus is read with ?., so an unset status passes null,
            // while the paid and unpaid statuses are read directly. Notification options and
            // services are rendered by their own Details overloads.
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EMAIL, String(settings.As<TakeOutSettings>().NotificationOptions.EmailAccount).SanitizeFormatText()))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EMIT_INVOICE_ON_NEW_PAID_ORDER, String(settings.As<TakeOutSettings>().EmitInvoiceOnNewPaidOrder)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ALLOW_ORDERS_FOR_ANOTHER_DAY, String(settings.As<TakeOutSettings>().AllowOrdersForAnotherDay)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DEFAULT_CUSTOMER_TYPE, String(settings.As<TakeOutSettings>().NewCustomerType)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PAY_ON_DELIVERY, String(settings.As<TakeOutSettings>().PayOnDelivery)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PAY_ON_ORDER, String(settings.As<TakeOutSettings>().PayOnOrder)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_INVOICED_ORDER_STATUS, settings.As<TakeOutSettings>().InvoicedOrderStatus?.GetDescription()))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NEW_ORDER_LOCATION, String(settings.As<TakeOutSettings>().NewOrderLocation)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NEW_PAID_ORDER_STATUS, settings.As<TakeOutSettings>().NewPaidOrderStatus.GetDescription()))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NEW_UNPAID_ORDER_STATUS, settings.As<TakeOutSettings>().NewUnpaidOrderStatus.GetDescription()))
                   .AppendLine(Details(settings.As<TakeOutSettings>().NotificationOptions))
                   .AppendLine(Details(settings.As<TakeOutSettings>().Services));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Lists the reason's id, text, priority and loss flag. Priority uses a format template filled
    /// by AppendFormat, and GenerateLoss is passed to Localize.Text as it is, without the String
    /// helper.
    /// </summary>
    public static string Details(LineCancellationReason reason)
    {
        var builder = new StringBuilder()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, reason.Id))
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TEXT, reason.Text))
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRIORITY), reason.Priority).AppendLine()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_GENERATE_LOSS, reason.GenerateLoss));

        return builder.ToString();
    }
}
