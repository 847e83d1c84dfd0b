/*
 * Builds multi-line audit descriptions of a point of sale's configuration and of a menu, always
 * localized with DEFAULT_LANGUAGE_CODE. Each Details overload fills its own StringBuilder with one
 * Localize.Text line per setting and returns the text. Optional sections appear only when their
 * settings are present or enabled. The private overloads render serial port and document print
 * settings as blocks that the point-of-sale method splices in, and the menu method embeds a
 * one-line summary of each group.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using System;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Server.Services {
    public static partial class Audit {
        /// <summary>
        /// Sections run in a fixed order: identity, the print blocks, after-ticket actions, cash
        /// settings, the display profile, type-specific hardware and printers, then master or slave
        /// links.
        /// </summary>
        public static string Details(PosBase pos) {
            var builder = new StringBuilder();

            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID, pos.Id));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, pos.Name));
            // Unlike its neighbours, this localized message is used as a composite format string
            // with the group text as argument 0, so the message's placeholders decide where the
            // group appears.
            builder.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_POS_GROUP), String(pos.Group)).AppendLine();
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_POS_TYPE, pos.Type.GetDescription(DEFAULT_LANGUAGE_CODE)));

            // A document type is audited only when it has a print template. Its template and
            // printer lines come from the nested Details call, which already ends each line with a
            // newline.
            if (pos.TicketOptions.PrintTemplate != null) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINT_OPTIONS));
                // Like the other document blocks, the nested detail text is appended literally.
                builder.Append(Details(pos.TicketOptions));
            }

            if (pos.BasicInvoiceOptions.PrintTemplate != null) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINT_BASIC_INVOICE_OPTIONS));
                builder.Append(Details(pos.BasicInvoiceOptions));
                // The basic, standard and delivery-note blocks each add the default print mode
                // after the template and printer lines. The ticket block has no print-mode line.
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINT_MODE, String(pos.BasicInvoiceOptions.DefaultWhenPrint)));
            }

            if (pos.StandardInvoiceOptions.PrintTemplate != null) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STANDARD_INVOICE_PRINT_OPTIONS));
                builder.AppendLine(Details(pos.StandardInvoiceOptions));
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINT_MODE, String(pos.StandardInvoiceOptions.DefaultWhenPrint)));
            }

            if (pos.DeliveryNoteOptions.PrintTemplate != null) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DELIVERY_NOTE_PRINT_OPTIONS));
                builder.AppendLine(Details(pos.DeliveryNoteOptions));
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINT_MODE, String(pos.DeliveryNoteOptions.DefaultWhenPrint)));
            }

            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AFTER_CLOSE_TICKET_ACTION, String(pos.AfterCloseTicketAction)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AFTER_PRINT_TICKET_ACTION, String(pos.AfterPrintTicketAction)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AFTER_PREPARE_TICKET_ACTION, String(pos.AfterPrepareTicketAction)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ALLOW_CASH_TRANSACTIONS, String(pos.AllowCashTransactions)));
            // The default initial amount is written only when cash transactions are allowed. The
            // allow flag itself is always written.
            if (pos.AllowCashTransactions) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DEFAULT_INITIAL_AMOUNT, pos.DefaultInitialAmount));
            }

            if (pos.ActionDisplayProfile != null) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ACTION_DISPLAY_PROFILE, String(pos.ActionDisplayProfile)));
            }

            // The cast relies on Type being POS only for instances of the restaurant Pos class.
            // Any other object would throw InvalidCastException here. Auto-close, customer
            // display, scale and kitchen printers are audited only for this type.
            if (pos.Type == PosType.POS) {
                var p = (CALVILIO.POS.Domain.Restaurant.Pos)pos;

                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ENABLE_AUTOCLOSE_SESSION, String(p.AutoCloseSession.Enabled)));
                // The seconds value is shown only when auto-close is enabled, because it has no
                // effect otherwise.
                if (p.AutoCloseSession.Enabled) {
                    builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SECONDS_TO_AUTOCLOSE_SESSION, p.AutoCloseSession.Seconds));
                }
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DISPLAY_TYPE, pos.CustomerDisplay.DisplayType.GetDescription()));
                // Port settings matter only for a serial customer display, so other display types
                // list just their type.
                if (pos.CustomerDisplay.DisplayType == CustomerDisplayType.Serie) {
                    builder.Append(Details(pos.CustomerDisplay.PortConfig));
                }
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ENABLE_SCALE, String(pos.Scale.Enabled)));
                if (pos.Scale.Enabled) {
                    builder.Append(Details(pos.Scale.PortConfig));
                }

                // The header is skipped for an empty printer list. Each printer line pairs its
                // name with its template name, or with the localized default-template text when it
                // has no template.
                if (pos.KitchenPrinters.Count() > 0) {
                    builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_KITCHEN_PRINTERS));
                    pos.KitchenPrinters.Each(kp => {
                        builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_KITCHEN_PRINTER,
                            kp.Name, kp.KitchenPrintTemplate != null ? kp.KitchenPrintTemplate.Name : Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DEFAULT_KITCHEN_PRINT_TEMPLATE)));
                    });
                }
            }

            // A slave lists only its master's name. Any other point of sale lists its slaves
            // joined by commas with no spaces, e.g. "Bar,Terrace". With no slaves, an empty string
            // is passed.
            if (pos.IsSlave) {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MASTER, pos.Master.Name));
            } else {
                string[] d = pos.Slaves.Select(x => x.Name).ToArray();
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SLAVES, string.Join(",", d)));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Writes one line for each of the port name, baud rate, data bits, stop bits and
        /// handshake. It is appended only for a serial customer display or an enabled scale.
        /// </summary>
        private static string Details(SerialPortConfiguration port) {
            var builder = new StringBuilder();

            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PORT, port.PortName));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BAUD_RATE, port.BaudRate));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATA_BITS, port.DataBits));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STOP_BITS, port.StopBits));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_HANDSHAKE, port.Handshake));

            return builder.ToString();
        }

        /// <summary>
        /// Gives the template and printer name of one document type. The caller adds the section
        /// header and any print mode around these two lines.
        /// </summary>
        private static string Details(DocumentOptions options) {
            var builder = new StringBuilder();

            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TEMPLATE, String(options.PrintTemplate)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRINTER, options.PrinterName));

            return builder.ToString();
        }

        /// <summary>
        /// From saleFormat only SaleableAsMain is read. All other lines come from the menu. The
        /// menu-groups header is always written, even when the menu has no groups.
        /// </summary>
        public static string Details(Menu menu, SaleFormat saleFormat) {
            var builder = new StringBuilder();

            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID, menu.Id));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, menu.Name));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VAT, String(menu.Vat)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FAMILY, String(menu.Family)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BARCODE, menu.BarcodeSummary));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PLU, menu.PriceLookUpCode));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CATEGORIES, menu.CategorySummary));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALEABLE_AS_MAIN, String(saleFormat.SaleableAsMain)));
            builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MENU_GROUPS));
            foreach (var g in menu.Groups) {
                // Each group's one-line summary becomes the argument of a localized group line.
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MENU_GROUP, Details(g)));
            }

            return builder.ToString();
        }

        public static string Details(MenuGroup group) {
            // Not localized. For example, a group named Starters with MaxItems 2 and items
            // category Soups gives "Starters - 2 x Soups".
            return string.Format("{0} - {1} x {2}", group.Name, group.MaxItems, group.ItemsCategory.Name);
        }
    }
}
