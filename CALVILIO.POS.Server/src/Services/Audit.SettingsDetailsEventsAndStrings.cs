/*
 * Builds the human-readable text that goes into audit records: multi-line Details summaries of
 * settings and entities, Event factories that start an EventBuilder from a sender and an event
 * type, and short String labels for single objects. Each Details method fills a StringBuilder line
 * by line, renders its localized messages in DEFAULT_LANGUAGE_CODE, and calls String overloads to
 * label nested items such as sale centers, POS groups or users. Some String overloads are built
 * from others, as the sale format label wraps the product label. The methods shown keep no state
 * between calls, so each result depends only on its arguments and the localized texts.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Services;

public static partial class Audit
{
    /// <summary>
    /// Writes one "Id - Name" line per size, each ending in a line break, so an empty sequence
    /// yields an empty string.
    /// </summary>
    public static string Details(IEnumerable<Size> sizes)
    {
        var text = new StringBuilder();
        sizes.Each(s => text.AppendFormat("{0} - {1}", s.Id, s.Name).AppendLine());
        return text.ToString();
    }

    /// <summary>
    /// Same layout as the sizes list: a color with Id 3 named Red adds "3 - Red" followed by a line
    /// break.
    /// </summary>
    public static string Details(IEnumerable<Color> colors)
    {
        var text = new StringBuilder();
        colors.Each(x => text.AppendFormat("{0} - {1}", x.Id, x.Name).AppendLine());
        return text.ToString();
    }

    /// <summary>
    /// Writes a header holding the number of schedules, then for each schedule its date kind,
    /// optional dates and one description line. Schedules is enumerated twice, once by Count() and
    /// once by the loop, so both passes must see the same items.
    /// </summary>
    public static string Details(PriceListScheduler scheduler)
    {
        StringBuilder schedulerDetails = new StringBuilder();
        schedulerDetails.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ESTABLISHED_SCHEDULES), scheduler.Schedules.Count()).AppendLine();
        foreach (PriceListSchedule schedule in scheduler.Schedules)
        {
            schedulerDetails.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCHEDULE_DATE_KIND, schedule.DateKind.GetDescription(DEFAULT_LANGUAGE_CODE)));
            // SingleDay prints only the start date while DateRange prints start and end; both add
            // a line break, so other kinds leave the date-kind text on the same line as the
            // schedule description.
            if (schedule.DateKind == PriceListScheduleDateKind.SingleDay)
            {
                schedulerDetails.AppendFormat(" ({0:dd/MM})", schedule.FromDate).AppendLine();
            }
            else if (schedule.DateKind == PriceListScheduleDateKind.DateRange)
            {
                schedulerDetails.AppendFormat(" ({0:dd/MM} - {1:dd/MM})", schedule.FromDate, schedule.ToDate).AppendLine();
            }
            // Weekdays are collected Monday to Sunday and joined with ", "; a schedule with only
            // Monday and Friday set lists those two in that order, and one with no day set passes
            // an empty string to the description.
            var days = new List<string>();
            if (schedule.Monday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MONDAY));
            if (schedule.Tuesday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TUESDAY));
            if (schedule.Wednesday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WEDNESDAY));
            if (schedule.Thursday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_THURSDAY));
            if (schedule.Friday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FRIDAY));
            if (schedule.Saturday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SATURDAY));
            if (schedule.Sunday) days.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUNDAY));
            schedulerDetails.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCHEDULE_DESCRIPTION), schedule.PriceList.Name, schedule.SaleCenter.Name, schedule.StartTime, schedule.EndTime, string.Join(", ", days.ToArray()))
                            .AppendLine();
        }
        return schedulerDetails.ToString();
    }

    /// <summary>
    /// The last issued number is derived as NewNextNumber - 1, so a serie whose next number is 25
    /// reports 24. The type is written as the enum member name from Enum.GetName, which gives null
    /// for a value that is not a defined member, and that formats as empty text.
    /// </summary>
    public static string Details(SerieForEditionDTO serie)
    {
        StringBuilder serieDetails = new StringBuilder();
        serieDetails.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), serie.Id).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), serie.Name).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TYPE), Enum.GetName(typeof(DocumentType), serie.Type)).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LAST_NUMBER), serie.NewNextNumber - 1).AppendLine();
        return serieDetails.ToString();
    }

    /// <summary>
    /// Opener POS and user are always written; closer data is added only for appointments whose
    /// status is not Pending.
    /// </summary>
    public static string Details(Appointment appointment)
    {
        StringBuilder appointmentDetails = new StringBuilder();
        appointmentDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, appointment.Date))
            .Append(Details(appointment.Customer)).AppendLine()
            .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CIF, appointment.Notes))
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ACTION), appointment.Status.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine()
            .Append(String(appointment.OpenerPos)).AppendLine()
            .Append(String(appointment.OpenerUser)).AppendLine();
        // A pending appointment has no closing step yet, so this section is skipped and the text
        // ends after the opener user.
        if (appointment.Status != AppointmentStatus.Pending)
        {
            appointmentDetails
                .AppendLine(Localize.Text(Msg.MSG_USER_CLOSER_DATA))
                .Append(String(appointment.CloserPos)).AppendLine()
                .Append(String(appointment.CloserUser)).AppendLine();
        }
        return appointmentDetails.ToString();
    }

    /// <summary>
    /// Writes Id, name and display type, then a blank line, then six sections, each a localized
    /// heading followed by one tab-indented line per entry. An empty collection leaves its heading
    /// with nothing under it.
    /// </summary>
    public static string Details(KitchenDisplay kitchenDisplay)
    {
        var details = new StringBuilder();
        details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), kitchenDisplay.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), kitchenDisplay.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_KITCHEN_DISPLAY), Enum.GetName(typeof(KitchenDisplayType), kitchenDisplay.Type)).AppendLine().AppendLine();
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALECENTERS));
        foreach (var saleCenter in kitchenDisplay.SaleCenters)
        {
            details.Append("\t").AppendLine(String(saleCenter));
        }
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_ORDERS));
        foreach (var preparationOrder in kitchenDisplay.PreparationOrders)
        {
            details.Append("\t").AppendLine(String(preparationOrder));
        }
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_TYPES));
        foreach (var preparationType in kitchenDisplay.PreparationTypes)
        {
            details.Append("\t").AppendLine(String(preparationType));
        }
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIN_PREPARATION_LINE_STATUSES));
        // Line statuses are written with their enum descriptions rather than through a String
        // overload.
        foreach (var preparationLineStatus in kitchenDisplay.MainLineStatuses)
        {
            details.Append("\t").AppendLine(preparationLineStatus.GetDescription());
        }
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SECONDARY_PREPARATION_LINE_STATUSES));
        foreach (var preparationLineStatus in kitchenDisplay.SecondaryLineStatuses)
        {
            details.Append("\t").AppendLine(preparationLineStatus.GetDescription());
        }
        details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUNTER_FILTER_STATUSES));
        foreach (var filterLineStatuses in kitchenDisplay.CounterFilterStatuses)
        {
            details.Append("\t").AppendLine(filterLineStatuses.GetDescription());
        }

        return details.ToString();
    }

    /// <summary>
    /// The offer type goes in parentheses on the same line as the name; the from date and the to
    /// date then each get their own line.
    /// </summary>
    public static string Details(Offer offer)
    {
        var offerDetails = new StringBuilder();
        offerDetails.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, offer.Name))
                        .AppendFormat("({0})", offer.Type.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine()
                        .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE, offer.FromDate))
                        .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE, offer.ToDate));
        return offerDetails.ToString();
    }

    /// <summary>
    /// Lists every training user as a tab-indented "Id - Name" line under one heading; with no
    /// users only the heading is written.
    /// </summary>
    public static string Details(TrainingSettingsDTO settings)
    {
        var trainingSettingsDetails = new StringBuilder();
        trainingSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_USERS));
        foreach (var user in settings.TrainingUsers)
        {
            trainingSettingsDetails.AppendFormat("\t{0} - {1}", user.Id, user.Name).AppendLine();
        }
        return trainingSettingsDetails.ToString();
    }

    /// <summary>
    /// Writes name, producer, consumer, duration and the all-groups flag, then lists the allowed
    /// POS groups only when the settings are not valid for all groups.
    /// </summary>
    public static string Details(CouponSettings couponSettings)
    {
        var couponSettingsDetails = new StringBuilder();
        couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, couponSettings.Name));
        // A missing creator or consumer is written with an empty name rather than failing on the
        // null reference.
        couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUPON_SETTINGS_PRODUCED_BY, couponSettings.CreatedBy?.Name ?? string.Empty));
        couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUPON_SETTINGS_CONSUMED_BY, couponSettings.ConsumedBy?.Name ?? string.Empty));
        couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUPON_SETTINGS_DURATION_IN_DAYS, couponSettings.DurationInDays));
        // Two extra AppendLine calls leave blank lines between the flag and the group list.
        couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_FOR_ALL_POS_GROUPS, couponSettings.ValidForAllPosGroups)).AppendLine().AppendLine();
        if (!couponSettings.ValidForAllPosGroups)
        {
            couponSettingsDetails.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_POS_GROUPS));
            foreach (PosGroup group in couponSettings.ValidPosGroups)
            {
                couponSettingsDetails.Append("\t").AppendLine(String(group));
            }
        }
        return couponSettingsDetails.ToString();
    }

    /// <summary>
    /// The supplier's fiscal name heads the text, and each product in the request follows as a
    /// tab-indented "Id - Name" line.
    /// </summary>
    public static string Details(UpdateRegularSuppliersRequest request)
    {
        var text = new StringBuilder();
        text.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REGULAR_SUPPLIER_ADDED, request.Supplier.FiscalName));
        foreach (var product in request.Products)
        {
            text.AppendFormat("\t{0} - {1}", product.Id, product.Name).AppendLine();
        }
        return text.ToString();
    }

    /// <summary>
    /// After the name and base unit, each additional unit shows its factor in terms of the base
    /// unit: a unit "Box" with factor 12 in a system whose base unit is "Unit" writes "\tBox - (12
    /// Unit)".
    /// </summary>
    public static string Details(SystemOfMeasurement som)
    {
        var text = new StringBuilder();
        text.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, som.Name));
        text.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BASE_UNIT, som.BaseUnit.Name));
        foreach (var additionalUnit in som.GetAdditionalUnits())
        {
            text.AppendFormat("\t{0} - ({1} {2})", additionalUnit.Name, additionalUnit.UnitToBaseFactor, som.BaseUnit.Name).AppendLine();
        }
        return text.ToString();
    }

    /// <summary>
    /// Returns a single "Text =&gt; Command" line, where the command is first passed through
    /// SanitizeFormatText.
    /// </summary>
    public static string Details(CustomActionButton button)
    {
        return $"{button.Text} => {button.Command.SanitizeFormatText()}";
    }

    /// <summary>
    /// Writes fiscal name, CIF and activation date, then a certificate heading with four "\t - "
    /// sub-lines for issuer, subject, valid-from and valid-to. The last sub-line has no trailing
    /// line break, unlike the other Details methods. CertInfo is read without a null check, so it
    /// must be set.
    /// </summary>
    public static string Details(SifSettingsForEditionDTO sifSettings)
    {
        var text = new StringBuilder();

        // Each localized message already has its values filled in, so text values are appended
        // literally.
        text
            .Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_FISCAL_NAME, sifSettings.FiscalName)).AppendLine()
            .Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_CIF, sifSettings.Cif)).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_ACTIVATION_DATE, sifSettings.VerifactuScheduleActivation)).AppendLine()
            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_CERTIFICATE)).AppendLine()
                .Append($"\t - ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE,
                    Msg.MSG_SIF_SETTINGS_CERTIFICATE_ISSUER, sifSettings.CertInfo.Issuer)).AppendLine()
                .Append($"\t - ").Append(Localize.Text(DEFAULT_LANGUAGE_CODE,
                    Msg.MSG_SIF_SETTINGS_CERTIFICATE_SUBJECT, sifSettings.CertInfo.Subject)).AppendLine()
                .Append($"\t - ").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,
                    Msg.MSG_SIF_SETTINGS_CERTIFICATE_VALID_FROM, sifSettings.CertInfo.NotBefore)).AppendLine()
                .Append($"\t - ").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,
                    Msg.MSG_SIF_SETTINGS_CERTIFICATE_VALID_TO, sifSettings.CertInfo.NotAfter));

        return text.ToString();
    }

    /// <summary>
    /// The Event overloads only pick where the sender comes from, a message or a SenderDTO, and
    /// forward the optional ticket global id and source ticket global id. EventBuilder's
    /// constructor takes the sender first and the event type second, the reverse of these
    /// parameters.
    /// </summary>
    public static EventBuilder Event(AuditEventType eventType, AbstractMessage messageWithSender) => new(messageWithSender.Sender, eventType);

    public static EventBuilder Event(AuditEventType eventType, AbstractMessage messageWithSender, Guid ticketGlobalId) =>
        new(messageWithSender.Sender, eventType, ticketGlobalId);

    public static EventBuilder Event(AuditEventType eventType, AbstractMessage messageWithSender, Guid ticketGlobalId, Guid sourceTicketGlobalId) =>
        new(messageWithSender.Sender, eventType, ticketGlobalId, sourceTicketGlobalId);
    
    public static EventBuilder Event(AuditEventType eventType, SenderDTO sender) => new(sender, eventType);

    public static EventBuilder Event(AuditEventType eventType, SenderDTO sender, Guid ticketGlobalId) => new(sender, eventType, ticketGlobalId);

    /// <summary>
    /// Labels a ticket as "SaleCenterName/SaleLocationName FriendlyName", taken from the ticket's
    /// location.
    /// </summary>
    public static string String(Ticket ticket) => $"{ticket.Location.SaleCenterName}/{ticket.Location.SaleLocationName} {ticket.FriendlyName}";

    /// <summary>
    /// Invoices, delivery notes and sales orders share the "SerieName-Number" label, so serie A
    /// with number 15 gives "A-15".
    /// </summary>
    public static string String(Invoice invoice) => $"{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number}";

    public static string String(DeliveryNote deliveryNote) => $"{deliveryNote.SerialNumber.SerieName}-{deliveryNote.SerialNumber.Number}";

    public static string String(SalesOrder salesOrder) => $"{salesOrder.SerialNumber.SerieName}-{salesOrder.SerialNumber.Number}";

    /// <summary>
    /// Builds the product text from the sale format name, "/coupon" when a coupon was consumed, "
    /// Size/Color" only when both ids are non-zero, and the localized "with" word followed by the
    /// comma-joined add-ins. It then wraps that text with the quantity, and with the line status
    /// when includeLineStatus is true.
    /// </summary>
    public static string String(TicketLine line, bool includeLineStatus = false)
    {
        var s = new StringBuilder(line.Product.SaleFormatName);
        if (!string.IsNullOrEmpty(line.ConsumedCouponCode)) { s.Append("/").Append(line.ConsumedCouponCode); }
        // Size and color are printed only as a pair. A shirt with size M and color Blue becomes
        // "Shirt M/Blue", but if either id is 0 neither name appears.
        if (line.Product.Size.Id != 0 && line.Product.Color.Id != 0) { s.Append(" ").Append(line.Product.Size.Name).Append("/").Append(line.Product.Color.Name); }
        if (line.Addins.Count > 0) { s.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WITH)); }
        s.Append(string.Join(", ", line.Addins.Select(x => x.SaleFormatName).ToArray()));
        return includeLineStatus
                   ? Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_STATUS_DESCRIPTION, line.Quantity, s, line.Status.GetDescription())
                   : Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_DESCRIPTION, line.Quantity, s);
    }

    private static string String(SoldProduct soldProduct) => soldProduct.SaleFormatName;

    private static string String(InventoryCount count) => count.Name;

    /// <summary>
    /// Builds the same product text as the TicketLine overload, but from DTOs with the coupon code
    /// passed in separately, and returns it without quantity or status. addins is read through
    /// Length, so it must be non-null. The two builders have to follow the same rules to give
    /// matching text.
    /// </summary>
    public static string String(SoldProductDTO product, SoldProductDTO[] addins, string couponCode)
    {
        var s = new StringBuilder(product.SaleFormatName);
        if (!string.IsNullOrEmpty(couponCode)) { s.Append("/").Append(couponCode); }
        if (product.Size.Id != 0 && product.Color.Id != 0) { s.Append(" ").Append(product.Size.Name).Append("/").Append(product.Color.Name); }
        if (addins.Length != 0) { s.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WITH)); }
        s.Append(string.Join(", ", addins.Select(x => x.SaleFormatName).ToArray()));
        return s.ToString();
    }

    public static string String(ProductBase product) => $"{product.Name}";

    public static string String(DigitalMenu menu) => $"{menu.Name}";

    public static string String(EmailAccount account) => $"{account.Address}";

    /// <summary>
    /// Nests the product label inside the sale format label, giving "SaleFormatName (ProductName)".
    /// </summary>
    public static string String(SaleFormat saleFormat) => $"{saleFormat.Name} ({String(saleFormat.Product)})";

    public static string String(Category category) => $"{category.Name}";

    public static string String(CouponPrintTemplate template) => $"{template.Name}";

    public static string String(UserProfile profile) => $"{profile.Name}";

    public static string String(Emailing emailing) => $"{emailing.Subject}";

    public static string String(EmailDelivery emailDelivery) => $"{emailDelivery.CustomerFiscalName} ({emailDelivery.CustomerEmail})";

    /// <summary>
    /// Shows the net amount taken, paid minus change, with the currency format of the current
    /// culture: 20 paid with 3.50 change is written as 16.50 in currency form.
    /// </summary>
    public static string String(DocumentPayment payment) => $"{payment.Method.Name}: {(payment.PaidAmount - payment.ChangeAmount):c}";

    public static string String(BuyerCustomerDTO customer) => $"{customer.FiscalName}";

    public static string String(BuyerCustomer customer) => $"{customer.FiscalName}";

    public static string String(DefaultLocation location) => $"{location.SaleCenterName}/{location.SaleLocationName}";

    /// <summary>
    /// A negative amount selects the output (cash-out) message, and zero or a positive amount
    /// selects the input message. The amount is passed with its sign unchanged.
    /// </summary>
    public static string String(CashTransaction transaction)
    {
        var key = transaction.Amount < 0 ? Msg.MSG_OUTPUT_CASH_TRANSACTION_DESCRIPTION : Msg.MSG_INPUT_CASH_TRANSACTION_DESCRIPTION;
        return Localize.Text(key, transaction.Amount, transaction.Provider, transaction.Description);
    }

    /// <summary>
    /// Joins the product names of the recipe items with ", "; an empty recipe gives an empty
    /// string.
    /// </summary>
    private static string String(IEnumerable<RecipeItem> recipe)
    {
        return string.Join(", ", recipe.Select(item => $"{item.Product.Name}").ToArray());
    }

    private static string String(CALVILIO.POS.Domain.Accounting.Vat vat)
    {
        return vat.Name;
    }

    /// <summary>
    /// This and the enum overloads below it return the enum's description in DEFAULT_LANGUAGE_CODE.
    /// </summary>
    private static string String(ProductOrigin origin)
    {
        return origin.GetDescription(DEFAULT_LANGUAGE_CODE);
    }

    private static string String(StockControlMode stockControlMode) => stockControlMode.GetDescription(DEFAULT_LANGUAGE_CODE);

    private static string String(CostPriceMode mode) => mode.GetDescription(DEFAULT_LANGUAGE_CODE);

    /// <summary>
    /// A null date gives an empty string. A value whose time part is exactly midnight is taken as a
    /// plain date and written as dd/MM/yyyy; any other value is written as HH:mm:ss dd/MM/yyyy,
    /// time first. An actual event at 00:00:00 is therefore shown as date only.
    /// </summary>
    public static string String(DateTime? date)
    {
        if (!date.HasValue) return "";

        return date.Value == date.Value.Date ? date.Value.ToString("dd/MM/yyyy") : date.Value.ToString("HH:mm:ss dd/MM/yyyy");
    }

    private static string String(WhenPrint whenPrint)
    {
        return whenPrint.GetDescription(DEFAULT_LANGUAGE_CODE);
    }

    private static string String(FlowAction action)
    {
        return action.GetDescription(DEFAULT_LANGUAGE_CODE);
    }

    private static string String(KitchenTemplateSplitPreparationMode mode)
    {
        return mode.GetDescription(DEFAULT_LANGUAGE_CODE);
    }
}
