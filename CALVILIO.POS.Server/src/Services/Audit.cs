/*
 * Builds multi-line text summaries of catalogue categories, maps, user profiles, emailings,
 * payments, ticket lines, kitchen preparations, sales orders, delivery notes, close-outs, price
 * lists, company data and mail accounts. Labels come from localized message templates, nearly all
 * resolved with DEFAULT_LANGUAGE_CODE. Most Details overloads create their own StringBuilder,
 * write labelled values one per line and tab-indented lists, and return the text. Some overloads
 * reuse others: sales orders and delivery notes append the payment summary, a company appends its
 * address, and both preparation overloads go through FormatAsPreparation. No state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Services
{
    public static partial class Audit
    {
        public static string Details(Category category, IEnumerable<ProductBase> newProducts)
        {
            var details = new StringBuilder();
            // The localized strings act as composite format templates, so each value fills the
            // template's placeholder. The product count comes from newProducts, not from the
            // category, so it matches the indented product list written just after it.
            details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), category.Id).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), category.Name).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_IN_POS), String(category.ShowInPos)).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(category.ValidForAllPosGroups)).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_FOR_ALL_SALE_CENTERS), String(category.ValidForAllSaleCenters)).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCTS), newProducts.Count()).AppendLine();
            foreach (var product in newProducts) {
                details.Append("\t").AppendLine(String(product));
            }

            // The lists of POS groups and sale centers appear only when the category is
            // restricted. When a "valid for all" flag is true, only that flag's line is written.
            if (!category.ValidForAllPosGroups) {
                details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_POS_GROUPS));
                foreach (var posGroup in category.ValidPosGroups) {
                    details.Append("\t").AppendLine(String(posGroup));
                }
            }

            if (!category.ValidForAllSaleCenters) {
                details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_SALE_CENTERS));
                foreach (var saleCenter in category.ValidSaleCenters) {
                    details.Append("\t").AppendLine(String(saleCenter));
                }
            }

            // The schedule header is always written, even when the category has no schedules.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCHEDULE));
            foreach (var schedule in category.Schedules) {
                var options = new List<string>();
                if (schedule.Monday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MONDAY));
                if (schedule.Tuesday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TUESDAY));
                if (schedule.Wednesday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WEDNESDAY));
                if (schedule.Thursday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_THURSDAY));
                if (schedule.Friday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FRIDAY));
                if (schedule.Saturday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SATURDAY));
                if (schedule.Sunday) options.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUNDAY));
                // Each schedule becomes one tab-indented line: start time, end time, then the
                // selected weekdays joined with ", ". For example, Monday and Friday selected
                // gives "\t<start> - <end> - <Monday>, <Friday>". With no day selected, the line
                // ends in " - " followed by nothing.
                details.Append("\t").Append(String(schedule.StartTime.TimeOfDay)).Append(" - ").Append(String(schedule.EndTime.TimeOfDay)).Append(" - ").AppendLine(options.Join(", "));
            }

            return details.ToString();
        }

        public static string Details(MapForEditionDTO map)
        {
            var details = new StringBuilder();
            details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), map.Id).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), map.Name).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(map.ValidForAllPosGroups)).AppendLine();

            // Unlike the category summary, the group's Name is written directly, without going
            // through String.
            if (!map.ValidForAllPosGroups) {
                details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_POS_GROUPS));
                foreach (var posGroup in map.ValidPosGroups) {
                    details.Append("\t").AppendLine(posGroup.Name);
                }
            }

            return details.ToString();
        }

        public static string Details(UserProfile profile)
        {
            var details = new StringBuilder();
            details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), profile.Id).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), profile.Name).AppendLine();
            // Built-in permissions are described in the default language, and custom permissions
            // follow by Name. Both go into one tab-indented list with no header between them.
            foreach (var permission in profile.GetPermissions()) {
                details.Append("\t").AppendLine(permission.GetDescription(DEFAULT_LANGUAGE_CODE));
            }

            foreach (var permission in profile.GetCustomPermissions()) {
                details.Append("\t").AppendLine(permission.Name);
            }

            return details.ToString();
        }

        public static string Details(Emailing emailing)
        {
            var details = new StringBuilder();
            details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), emailing.Id).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUBJECT), emailing.Subject).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CONTENT), emailing.Content).AppendLine();

            // The start and end times use hours:minutes followed by day/month/year. No line break
            // is added after either, so when both are present they sit on the same line.
            if (emailing.StartDate.HasValue) {
                details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_START_TIME), emailing.StartDate.Value.ToString("HH:mm dd/MM/yyyy"));
            }

            if (emailing.EndDate.HasValue) {
                details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_END_TIME), emailing.EndDate.Value.ToString("HH:mm dd/MM/yyyy"));
            }

            // The leading AppendLine ends the line left open by the date fields. When neither date
            // is present, this produces a blank line after the content line.
            if (emailing.Emails.Any()) {
                details.AppendLine().AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDRESSEES));
                foreach (var delivery in emailing.Emails) {
                    details.Append("\t").AppendLine(String(delivery));
                }
            }

            return details.ToString();
        }

        public static string Details(IEnumerable<DocumentPayment> payments)
        {
            var details = new StringBuilder();
            // The payments header is written even when the sequence is empty, so callers always
            // get at least that line.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PAYMENTS));
            foreach (var payment in payments) {
                details.Append("\t").AppendLine(String(payment));
            }

            return details.ToString();
        }

        public static string Details(TableOrderSaleCenterStatus[] statuses)
        {
            // The suspended sale center names are joined with ", " and passed as the message
            // argument. An empty array yields the message with an empty list. Unlike the other
            // overloads, this call does not pass DEFAULT_LANGUAGE_CODE.
            return Localize.Text(Msg.MSG_SUSPENDED_TABLE_ORDERS, string.Join(", ", statuses.Select(x => x.SaleCenterName).ToArray()));
        }

        public static string Details(PreparedTicket preparedTicket)
        {
            // A prepared ticket and a cancellation event share the same preparation layout, so
            // both audit texts read alike.
            return FormatAsPreparation(preparedTicket.PreparedLines);
        }

        public static string Details(TicketLinesCancelledEvent @event)
        {
            return FormatAsPreparation(@event.CancelledPreparedTicket.PreparedLines);
        }

        public static string Details(IEnumerable<TicketLine> lines, bool includeLineStatus = false)
        {
            var details = new StringBuilder();

            foreach (var line in lines) {
                // includeLineStatus is passed straight to String for each line, which writes one
                // ticket line per text line.
                details.AppendLine(String(line, includeLineStatus));
            }

            return details.ToString();
        }

        /// <summary>
        /// Groups prepared lines as preparation order, then preparation type, then the lines
        /// themselves, each level indented one more tab.
        /// </summary>
        private static string FormatAsPreparation(IEnumerable<PreparedLine> lines)
        {
            var builder = new StringBuilder();
            // Lines with no preparation types are skipped entirely. Orders are sorted by ascending
            // Priority, with Name breaking ties. For example, lines in "Mains" (priority 2) and
            // "Starters" (priority 1) print the Starters block first, and a line with an empty
            // PreparationTypes list appears in neither block.
            foreach (var preparationOrder in lines.Where(x => x.PreparationTypes.Any()).GroupBy(x => x.PreparationOrder).OrderBy(x => x.Key.Priority).ThenBy(x => x.Key.Name)) {
                builder.AppendLine($"\t{String(preparationOrder.Key)}:");
                // A line is grouped only under its first preparation type, so a line with types
                // [Grill, Fry] appears once, under Grill. Types keep the order in which they first
                // occur.
                foreach (var preparationType in preparationOrder.GroupBy(x => x.PreparationTypes.First())) {
                    builder.AppendLine($"\t\t{String(preparationType.Key)}:");

                    preparationType.Each(line => {
                        builder.AppendFormat("\t\t{0}", FormatAsPreparationLine(line)).AppendLine();
                    });
                }
                // A blank line separates each preparation order block from the next.
                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Writes the product, then any add-in names joined with ", " after the localized "with"
        /// text, then notes wrapped in asterisks.
        /// </summary>
        private static string FormatAsPreparationLine(PreparedLine line)
        {
            var details = new StringBuilder();
            details.Append(String(line.Product));
            if (line.Addins.Any()) {
                // This line break puts the notes on their own line after the add-ins. Without
                // add-ins, the notes follow the product on the same line.
                details.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WITH_ADDIN)).Append(string.Join(", ", line.Addins.Select(x => x.ProductName).ToArray())).AppendLine();
            }

            if (!string.IsNullOrEmpty(line.Notes)) {
                // The notes are passed through SanitizeFormatText before they are wrapped in " ***
                // ... ***".
                details.AppendFormat(" *** {0} ***", line.Notes.SanitizeFormatText());
            }

            return details.ToString();
        }

        public static string Details(SalesOrder salesOrder, bool isReopened = false)
        {
            var details = new StringBuilder();
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CUSTOMER_NAME, String(salesOrder.Ticket.Customer)));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TOTAL_TICKET, salesOrder.Ticket.Amount.Net));
            // The prepay line shows the order's PrepaidAmount, while the total line shows the
            // ticket's net amount.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPAY, salesOrder.PrepaidAmount));

            if (!string.IsNullOrEmpty(salesOrder.Notes)) {
                details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NOTES, salesOrder.Notes));
            }

            // The payment summary, with its header, is appended after the optional notes line.
            details.Append(Details(salesOrder.Payments));

            return details.ToString();
        }

        public static string Details(DeliveryNote note)
        {
            var details = new StringBuilder();
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CUSTOMER_NAME, String(note.Ticket.Customer)));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TOTAL_TICKET, note.Ticket.Amount.Net));
            // For a delivery note, the prepay label is filled with the note's own net amount
            // rather than a separate prepaid field.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPAY, note.Amount.Net));
            if (!string.IsNullOrEmpty(note.Notes)) {
                details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NOTES, note.Notes));
            }

            details.Append(Details(note.Payments));

            return details.ToString();
        }

        public static string Details(PosCloseOut closeOut)
        {
            var details = new StringBuilder();
            details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BUSINESS_DAY), closeOut.BusinessDay).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INITIAL_AMOUNT), closeOut.CashInitialAmount).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_EXPECTED_END_AMOUNT), closeOut.CashExpectedEndAmount).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ACTUAL_END_AMOUNT), closeOut.CashActualEndAmount).AppendLine()
                   .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DISCREPANCY_AMOUNT), closeOut.CashDiscrepancyAmount).AppendLine();

            // The incident line is added only when HasIncident is true, so close-outs without an
            // incident stop after the discrepancy amount.
            if (closeOut.HasIncident) {
                details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCIDENT), closeOut.Incident).AppendLine();
            }

            // Slave POS names are joined with ", " into a single message together with the master
            // POS name. Append is used here, so the text has no trailing line break.
            if (closeOut.Pos.Slaves.Any()) {
                var slaves = closeOut.Pos.Slaves.Select(x => x.Name).ToArray();
                details.Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CLOSED_SLAVES, closeOut.Pos.Name, string.Join(", ", slaves)));
            }

            return details.ToString();
        }

        public static string Details(PriceListConfigurationDTO configuration)
        {
            var details = new StringBuilder();
            // Each item becomes one line pairing a sale center name with its current price list
            // name. An empty configuration yields an empty string.
            foreach (var item in configuration.Items) {
                details.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRICE_LIST_ASSIGNED), item.SaleCenterName, item.CurrentPriceList.Name).AppendLine();
            }

            return details.ToString();
        }

        public static string Details(Company company)
        {
            var details = new StringBuilder();
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, company.BusinessName));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FISCAL_NAME, company.FiscalName));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CIF, company.Cif));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_EMAIL, company.Email));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PHONE, company.Telephone));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WEB_PAGE, company.Web));
            // The address summary already ends in a line break, and AppendLine adds another, so
            // the company text ends with a blank line.
            details.AppendLine(Details(company.Address));

            return details.ToString();
        }

        public static string Details(Address address)
        {
            var details = new StringBuilder();
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDRESS, address.Street));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ZIPCODE, address.ZipCode));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CITY, address.City));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REGION, address.Region));
            return details.ToString();
        }

        public static string Details(EmailAccount account)
        {
            var details = new StringBuilder();
            // Here SanitizeFormatText is applied to the whole localized line, whereas for the
            // address it is applied to the argument before localization.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_NAME, account.Name).SanitizeFormatText());
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_ADDRESS, account.Address.SanitizeFormatText()));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_SMTP, account.Smtp));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_SMTP_PORT, account.Port));
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_USER, account.User).SanitizeFormatText());
            // A null or empty password is kept as is, so it shows as blank. Any other password is
            // replaced by eight asterisks, so its real value never reaches the text.
            var maskedPassword = string.IsNullOrEmpty(account.Password) ? account.Password : "********";
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_PASSWORD, maskedPassword).SanitizeFormatText());
            // The SSL flag is passed as a boolean and formatted by the localized template.
            details.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAIL_ACCOUNT_SSL, account.EnableSsl));
            return details.ToString();
        }
    }
}
