/*
 * Builds multi-line, human-readable descriptions of scale counters, kitchen print templates,
 * preparation types and orders, workplaces, smart-menu settings, time frames, audit queries,
 * predefined notes, major groups and users for audit records, with one Details overload per type.
 * Each overload fills a StringBuilder through chained AppendFormat calls whose format strings come
 * from Localize.Text with DEFAULT_LANGUAGE_CODE, so the audit text is always in the default
 * language, whatever language the current user has. Flags, enums and nested settings go through
 * String overloads, GetDescription and Details(Address), which are not defined here. Some
 * overloads embed nested descriptions and mark them off with tabs. No state is kept between calls.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Services
{
    public static partial class Audit
    {
        #region Descriptions

        /// <summary>
        /// Each localized message is used as a format string with the value as argument {0}, and
        /// AppendLine ends every entry. The counter must have both a Category and a PriceList,
        /// because their Name is read directly and a missing one throws a NullReferenceException.
        /// </summary>
        public static string Details(ScaleCounter counter)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), counter.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), counter.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUNTER_NUMBER), counter.Number).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCALE_COUNT), counter.ScaleCount).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCALE_COUNTER_KEY_TABLES), counter.KeyTables).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCALE_COUNTER_KEY_TABLE_COLUMNS), counter.KeyTableColumns).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SCALE_COUNTER_KEY_TABLE_ROWS), counter.KeyTableRows).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CATEGORY), counter.Category.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRICE_LIST), counter.PriceList.Name).AppendLine()
                .ToString();
        }

        /// <summary>
        /// Every flag except ShowFreeLinesText is turned into text by a String overload.
        /// ShowFreeLinesText is passed to AppendFormat unconverted, so its own ToString result
        /// appears in the output.
        /// </summary>
        private static string Details(TemplateParameters parameters)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_TICKET_NOT_PAID), String(parameters.ShowTicketNotPaid)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_TABLE_COMPANIONS), String(parameters.ShowTableCompanions)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_FREE_LINES), String(parameters.ShowFreeLines)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_FREE_LINES_TEXT), parameters.ShowFreeLinesText).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_TICKET_LINE_NOTES), String(parameters.ShowTicketLineNotes)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_TIME), String(parameters.ShowTime)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_HIDE_PRICES), String(parameters.HidePrices)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_USERNAME), String(parameters.ShowUserName)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_DOCUMENT_LOCATION), String(parameters.ShowDocumentLocation)).AppendLine()
                .ToString();
        }

        /// <summary>
        /// LineMode, Width and FontSize are shown by their GetDescription text in the default
        /// language, not by their enum names. LanguageCode is printed as stored. The template's
        /// TemplateParameters are not part of this description.
        /// </summary>
        public static string Details(KitchenPrintTemplate template)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SORT_PRODUCTS_BY_FAMILY), String(template.SortProductsByFamily)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SPLIT_PREPARATIONS_BY_ORDER), String(template.SplitMode)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_ORDER_ID), String(template.ShowOrderId)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_PLU_CODES), String(template.ShowPLUCodes)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_MODE), template.LineMode.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WIDTH), template.Width.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FONT_SIZE), template.FontSize.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LANGUAGE_CODE), template.LanguageCode).AppendLine()
                .ToString();
        }

        /// <summary>
        /// Only the identifier and the name are recorded. Each sits on its own line.
        /// </summary>
        public static string Details(PreparationType type)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), type.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), type.Name).AppendLine()
                .ToString();
        }

        /// <summary>
        /// Priority is formatted with AppendFormat's default conversion. The three behaviour flags
        /// go through String, in the same order as the properties appear on the order.
        /// </summary>
        public static string Details(PreparationOrder order)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), order.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), order.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRIORITY), order.Priority).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REQUESTED), String(order.CanBeRequested)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_START_PREPARATION_ON_REQUESTED), String(order.OnRequestedStartPreparation)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_START_PREPARATION_ON_PENDING_PREPARATION), String(order.OnPendingPreparationStartCooking)).AppendLine()
                .ToString();
        }

        /// <summary>
        /// Entries follow a fixed order, so audit texts for two workplaces can be compared line by
        /// line. No AppendLine separates the address entry from the phone entry. The phone text
        /// therefore starts wherever the output of Details(workplace.Address) and the address
        /// format end. Every AppendFormat argument is evaluated before the next call, so
        /// FormatTipSettings runs while the builder is being filled.
        /// </summary>
        public static string Details(Workplace workplace)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), workplace.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDRESS), Details(workplace.Address)).AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PHONE), workplace.Telephone).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_EMAIL), workplace.Email).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WEB), workplace.Web).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MANAGER), workplace.Manager).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CONNECTION_TOKEN), workplace.ConnectionToken).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_FAMILY_SALES), String(workplace.IncludeFamilySalesInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_PRODUCT_SALES), String(workplace.IncludeProductSalesInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_USER_SALES), String(workplace.IncludeUserSalesInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_PRODUCT_RETURNS), String(workplace.IncludeProductReturnsInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_TABLE_COMPANIONS), String(workplace.IncludeTableCompanionsSummaryInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_INVITATIONS_BY_USER), String(workplace.IncludeInvitationsByUserInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_SALES_BY_SALE_CENTER), String(workplace.IncludeSalesBySaleCenterInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_CANCELLATIONS_BY_USER), String(workplace.IncludeCancellationsByUserInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDE_USER_PAYMENTS), String(workplace.IncludeUserPaymentsInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ASK_FOR_CANCELLATION_LINE_REASON), String(workplace.AskForLineCancellationReason)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WARN_ON_LOW_STOCK), String(workplace.WarnOnLowStock)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COMPACT_LINES_ON_SALE), String(workplace.CompactLinesOnSale)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COMPLETE_PENDING_PREPARATIONS), String(workplace.CompletePendingPreparationsInSystemCloseOut)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WORKPLACE_TIP_SETTINGS), FormatTipSettings()).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AUTO_CLOSE_TIME), String(workplace.AutoCloseTime)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AUTO_CLOCK_OUT_HOURS), String(workplace.AutoClockOutMaxHours)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BASIC_INVOICE_SERIE), String(workplace.BasicInvoiceSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STANDARD_INVOICE_SERIE), String(workplace.StandardInvoiceSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BASIC_REFUND_SERIE), String(workplace.BasicRefundSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STANDARD_REFUND_SERIE), String(workplace.StandardRefundSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DELIVERY_NOTE_SERIE), String(workplace.DeliveryNoteSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALES_ORDER_SERIE), String(workplace.SalesOrderSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_BASIC_INVOICE_SERIE), String(workplace.TrainingBasicInvoiceSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_STANDARD_INVOICE_SERIE), String(workplace.TrainingStandardInvoiceSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_BASIC_REFUND_SERIE), String(workplace.TrainingBasicRefundSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_STANDARD_REFUND_SERIE), String(workplace.TrainingStandardRefundSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_DELIVERY_NOTE_SERIE), String(workplace.TrainingDeliveryNoteSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRAINING_SALES_ORDER_SERIE), String(workplace.TrainingSalesOrderSerie)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDITIONAL_SERIES), string.Join(", ", workplace.AdditionalSeries.Select(String).ToArray())).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TICKET_BAI_CONFIGURATION), "\n\t" + String(workplace.TicketBAISettings, workplace.EnableTicketBAICommunications).Replace("\n", "\n\t")).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIF_SETTINGS_CONFIGURATION), "\n\t" + String(workplace.SifSettings).Replace("\n", "\n\t")).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MY_AGORA_CONFIGURATION), "\n\t" + String(workplace.MyAgoraConfiguration, workplace.MyAgoraConfiguration.Enabled).Replace("\n", "\n\t")).AppendLine()
                .ToString();

            // Picks which tip settings to describe from TipSettingsMode. None gives a fixed
            // localized message, and Fixed describes FixedTipSettings. Every other mode falls
            // through to SuggestedTipsSettings. For example, a workplace in Fixed mode has only
            // its fixed tip settings in the audit, even if suggested settings are also stored on
            // it.
            string FormatTipSettings()
            {
                // None is tested first, so no tip settings object is read for a workplace without
                // tips.
                if (workplace.TipSettingsMode == TipSettingsMode.None)
                {
                    return Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TIP_MODE_NONE);
                }
                else if (workplace.TipSettingsMode == TipSettingsMode.Fixed)
                {
                    return String(workplace.FixedTipSettings);
                }
                else
                {
                    return String(workplace.SuggestedTipsSettings);
                }
            }
        }

        /// <summary>
        /// The name and base menu id come first. After them, each entry of
        /// DigitalMenuByWorkplaceSettings gets its own line, indented by a tab and described by
        /// String. An empty collection leaves only the two header lines.
        /// </summary>
        public static string Details(SmartMenuWorkplaceGroupSettings settings)
        {
            StringBuilder desc = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), settings.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SMART_MENU_ID), settings.BaseDigitalMenuId).AppendLine();

            foreach (var removedCustomization in settings.DigitalMenuByWorkplaceSettings)
            {
                // AppendFormat with no arguments just appends the tab. The String text and its
                // line break follow through AppendLine.
                desc.AppendFormat("\t").AppendLine(String(removedCustomization));
            }

            return desc.ToString();
        }

        /// <summary>
        /// Writes one line per frame, in the order the sequence yields them. An empty sequence
        /// returns an empty string.
        /// </summary>
        public static string Details(IEnumerable<TimeFrame> frames)
        {
            StringBuilder desc = new StringBuilder();
            foreach (TimeFrame frame in frames)
            {
                // The HH:mm specifiers give a 24-hour clock with two-digit hours and minutes. A
                // frame named Lunch from 12:00 to 16:30 becomes "Lunch: 12:00 - 16:30".
                desc.AppendFormat("{0}: {1:HH:mm} - {2:HH:mm}", frame.Name, frame.Start, frame.End).AppendLine();
            }
            return desc.ToString();
        }

        public static string Details(IAuditQuery queryToDelete)
        {
            // The builder is filled with the name and a header line before the events are appended
            // to it.
            StringBuilder bld = new StringBuilder();

            bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), queryToDelete.Name).AppendLine();
            // The localized header is used as a format string with no arguments, so it is copied
            // as-is unless it contains braces.
            bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INCLUDED_EVENTS)).AppendLine();

            // Aggregate is seeded with the same builder, so each event's default-language
            // description is added to it as a tab-indented line after the header. With no events,
            // the result has just the name and the header.
            return queryToDelete.Events.Select(x => x.GetDescription(DEFAULT_LANGUAGE_CODE)).Aggregate(bld, (bld, desc) => bld.AppendFormat("\t{0}", desc).AppendLine()).ToString();
        }

        public static string Details(PredefinedNote note)
        {
            var bld = new StringBuilder();

            // A note valid for all groups gets a single line, and ValidGroups is not read at all.
            // Otherwise a header is written, followed by one line per associated group.
            if (note.ValidForAllGroups)
            {
                bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COMMON_NOTES)).AppendLine();
            }
            else
            {
                bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FAMILY_AND_CATEGORIES_ASSOCIATED)).AppendLine();

                foreach (IProductGroup g in note.ValidGroups)
                {
                    bld.AppendFormat("{0} - {1}", g.Name, g.Name).AppendLine();
                }
            }

            return bld.ToString();
        }

        /// <summary>
        /// Only the group name is recorded.
        /// </summary>
        public static string Details(MajorGroup group)
        {
            var bld = new StringBuilder();

            bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), group.Name).AppendLine();

            return bld.ToString();
        }

        /// <summary>
        /// The id, name and profile each get a line. The ShowInPos and ValidForAllPosGroups entries
        /// are appended with no line break between them. Two AppendLine calls then end that entry
        /// and leave a blank line before any POS group list.
        /// </summary>
        public static string Details(User user)
        {
            var bld = new StringBuilder();

            bld.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), user.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), user.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PROFILE), String(user.Profile)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SHOW_IN_POS), String(user.ShowInPos)).AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(user.ValidForAllPosGroups)).AppendLine().AppendLine();


            // The POS groups are listed only when the user is restricted to some of them. Each
            // group gets a tab-indented line from String(PosGroup). A restricted user with no
            // groups gets just the header line.
            if (!user.ValidForAllPosGroups)
            {
                bld.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VALID_POS_GROUPS));
                foreach (PosGroup g in user.ValidPosGroups)
                {
                    bld.Append("\t").AppendLine(String(g));
                }
            }

            return bld.ToString();
        }

        #endregion
    }
}
