/*
 * Turns point-of-sale domain objects into multi-line, human-readable text for audit records. The
 * objects covered include take-out settings, lots, sale centers, price lists, coupons, suppliers,
 * internal suppliers and customers, warehouses, discounts, working periods, permissions and VAT
 * rates. Every label comes from Localize.Text in the class-wide DEFAULT_LANGUAGE_CODE. Some lines
 * pass the value straight to Localize.Text, while others fetch the template and fill it with
 * StringBuilder.AppendFormat. Nested objects such as addresses and permissions are rendered by
 * other Details overloads, and single values go through the String helper. Each overload builds
 * its own StringBuilder, so calls share no state and can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;

using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Server.Services
{
    public static partial class Audit
    {
        /// <summary>
        /// Writes one header line, then six tab-indented lines, one for each order state whose
        /// notification flag is stored. Each flag is turned to text by the String helper, so the
        /// line order here is fixed regardless of which flags are set.
        /// </summary>
        public static string Details(TakeOutNotificationOptions options)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SMART_MENU_ORDER_NOTIFICATION_OPTIONS));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_ACCEPTED, String(options.OnAccepted)));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_DELIVERED, String(options.OnDelivered)));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_DELIVERING, String(options.OnDelivering)));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_PREPARED, String(options.OnPrepared)));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_PREPARING, String(options.OnPreparing)));
            sb.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ON_REJECTED, String(options.OnRejected)));
            return sb.ToString();
        }

        /// <summary>
        /// For each service, writes one tab-indented line of the form "Name start - end: days",
        /// listing the days from Monday to Sunday. For example, a service "Lunch" enabled on Monday
        /// and Friday gives "\tLunch &lt;start&gt; - &lt;end&gt;: &lt;Monday&gt;, &lt;Friday&gt;".
        /// A service with no days enabled ends right after ": ". An empty sequence yields only the
        /// header line.
        /// </summary>
        private static string Details(IEnumerable<TakeOutService> items)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SMART_MENU_ORDER_SERVICES));
            foreach (TakeOutService item in items)
            {
                // The day list is created anew for each service so that days from one service
                // never leak into the next line.
                List<string> week = new List<string>();
                Schedule s = item.Schedule;
                if (s.Monday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MONDAY));
                }
                if (s.Tuesday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TUESDAY));
                }
                if (s.Wednesday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_WEDNESDAY));
                }    
                if (s.Thursday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_THURSDAY));
                }
                if (s.Friday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_FRIDAY));
                }
                if (s.Saturday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SATURDAY));
                }
                if (s.Sunday)
                {
                    week.Add(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SUNDAY));
                }
                // The start and end times go through the String helper rather than the default
                // ToString, so they are formatted the same way as other audited times.
                sb.Append("\t").Append(item.Name).Append(" ").Append(String(s.StartTime)).Append(" - ").Append(String(s.EndTime)).
                    Append(": ").AppendLine(week.Join(", "));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Produces a single localized line holding only the customer type's name.
        /// </summary>
        public static string Details(CustomerType customerType)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, customerType.Name));
            return sb.ToString();
        }

        /// <summary>
        /// Builds the fixed lot fields first: id, number, product, packing and expiration dates.
        /// Then comes the notes label on its own line, the raw notes text and a blank line, and
        /// after that the optional movements section.
        /// </summary>
        public static string Details(Lot lot)
        {
            StringBuilder sb = (new StringBuilder().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID), lot.Id)).AppendLine().
            AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_LOT_NUMBER), lot.Number).AppendLine().
            AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_LOT_PRODUCT), String(lot.Product)).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PACKING_DATE), String(lot.PackingDate)).AppendLine().
            AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EXPIRATION_DATE), String(lot.ExpirationDate)).AppendLine().AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NOTES)).AppendLine(lot.Notes).AppendLine();
            IEnumerable<LotMovement> movements = lot.GetMovements();
            // When the lot has no movements, the header is skipped as well, so the text ends at
            // the blank line after the notes.
            if (movements.Any())
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MOVEMENTS));
                foreach (LotMovement movement in movements)
                {
                    // Each movement becomes one indented line with its date, its quantity in sale
                    // units and the localized description of its source type, separated by "; ".
                    sb.Append("\t").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DATE), movement.Date).Append("; ").
                        AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_QUANTITY_IN_SALE_UNITS), movement.QuantityInSaleUnit).Append("; ").
                        AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MOVEMENT_TYPE), movement.Source.Type.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine();
                }
            }


            return sb.ToString();
        }

        /// <summary>
        /// Emits the sale center's scalar settings one per line, in a fixed order. Enum settings
        /// such as the printer types and prompt modes use their localized descriptions, and
        /// booleans go through the String helper.
        /// </summary>
        public static string Details(SaleCenter saleCenter)
        {
            var sb = new StringBuilder();
            // When DefaultProductGroup or GuestFee is null, the chain substitutes the localized
            // "nothing" text, so those lines still appear with a placeholder.
            sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID), saleCenter.Id).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_NAME), saleCenter.Name).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_PRICE_LIST), saleCenter.DefaultPriceList.Name).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_WAREHOUSE), String(saleCenter.Warehouse)).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_TICKET_PRINTER), saleCenter.TicketPrinterType.GetDescription(DEFAULT_LANGUAGE_CODE)).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_BASIC_INVOICE_PRINTER), saleCenter.BasicInvoicePrinterType.GetDescription(DEFAULT_LANGUAGE_CODE)).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_STANDARD_INVOICE_PRINTER), saleCenter.StandardInvoicePrinterType.GetDescription(DEFAULT_LANGUAGE_CODE)).
                AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DELIVERY_NOTE_PRINTER), saleCenter.DeliveryNotePrinterType.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(saleCenter.ValidForAllPosGroups)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DEFAULT_PRODUCT_GROUP), saleCenter.DefaultProductGroup==null? Localize.Text(Res.Msg.MSG_NOTHING):String(saleCenter.DefaultProductGroup)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ASK_FOR_TABLE_COMPANIONS), saleCenter.AskForTableCompanions.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_GUEST_FEE), saleCenter.GuestFee == null ? Localize.Text(Res.Msg.MSG_NOTHING) : String(saleCenter.GuestFee)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ASK_FOR_FRIENDLY_NAME), saleCenter.AskForFriendlyName.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_LOCATION_BUTTON_MODE), saleCenter.LocationButtonAmountMode.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_START_TAKE_OUT_ORDER_ON_OPEN_TICKET), String(saleCenter.StartTakeOutOrderOnOpenTicket)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRIORITY), saleCenter.Priority).AppendLine();
            // The inactivity flag line is always written. The minutes line is added, indented
            // beneath it, only when the configuration is enabled.
            sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_INACTIVITY_CONFIGURATION_ENABLED), String(saleCenter.InactivityConfiguration.Enabled)).AppendLine();
            if (saleCenter.InactivityConfiguration.Enabled)
            {
                sb.Append("\t").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_INACTIVITY_CONFIGURATION_MINUTES), saleCenter.InactivityConfiguration.Minutes).AppendLine();
            }
            // The locations header is written even when the sale center has no locations, in which
            // case no indented lines follow it.
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_LOCATIONS));
            foreach (SaleLocation location in saleCenter.Locations)
            {
                sb.Append("\t").AppendLine(location.Name);
            }
            // POS groups are listed only when the sale center is restricted to specific groups.
            // The same rule is used for suppliers and warehouses below.
            if (!saleCenter.ValidForAllPosGroups)
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_POS_GROUPS));
                foreach (PosGroup posGroup in saleCenter.ValidPosGroups)
                {
                    sb.Append("\t").AppendLine(String(posGroup));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Renders three lines for the price list: id, name and the localized ticket type. Each
        /// line ends with a newline.
        /// </summary>
        public static string Details(PriceList priceList)
        {
            return (new StringBuilder().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID), priceList.Id)).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME), priceList.Name).AppendLine().
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TICKET_TYPE), priceList.TicketType.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine().ToString();
        }

        /// <summary>
        /// Writes one localized line per coupon code, in array order, so an empty array yields an
        /// empty string.
        /// </summary>
        public static string Details(CouponPrintData[] data)
        {
            StringBuilder builder = new StringBuilder();
            data.Each(d =>
            {
                builder.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_COUPON), d.CouponCode).AppendLine();
            });

            return builder.ToString();
        }

        /// <summary>
        /// Combines two formatting styles: contact fields passed directly to Localize.Text, and the
        /// POS-group flag filled in with AppendFormat. The address block comes from the Details
        /// overload for the address, and AppendLine adds a line break after it.
        /// </summary>
        public static string Details(Supplier supplier)
        {
            var builder = new StringBuilder().
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, supplier.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_FISCAL_NAME, supplier.FiscalName)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_BUSINESS_NAME, supplier.BusinessName)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CIF, supplier.Cif)).
                AppendLine(Details(supplier.Address)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PHONE, supplier.Telephone)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_WEB, supplier.Web)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_EMAIL, supplier.Email)).
                AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(supplier.ValidForAllPosGroups)).AppendLine();

            // Each contact person adds one line containing only the person's name, under the
            // customer-contact label.
            supplier.ContactPersons.Each(person =>
            {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER_CONTACT, person.Name));
            });

            // When the supplier is restricted, the valid POS groups are listed one per
            // tab-indented line under their header.
            if (!supplier.ValidForAllPosGroups)
            {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_POS_GROUPS));
                foreach (var posGroup in supplier.ValidPosGroups)
                {
                    builder.Append("\t").AppendLine(String(posGroup));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Renders an internal supplier as seven labelled lines. The sale location is joined as
        /// "SaleCenterName/SaleLocationName"; for example, center "Bar" and location "Terrace" give
        /// "Bar/Terrace".
        /// </summary>
        public static string Details(InternalSupplier internalSupplier)
        {
            return new StringBuilder().
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, internalSupplier.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_WORKPLACE, internalSupplier.Workplace)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SUPPLIER, internalSupplier.Supplier)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_POS, internalSupplier.Pos)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_USER, internalSupplier.User)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_SALELOCATION, internalSupplier.Location.SaleCenterName + "/" + internalSupplier.Location.SaleLocationName)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRICELIST, internalSupplier.PriceList)).ToString();
        }

        /// <summary>
        /// Renders three lines for an internal customer: id, the warehouse it is linked to and the
        /// customer itself.
        /// </summary>
        public static string Details(InternalCustomer internalCustomer)
        {
            return new StringBuilder().
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, internalCustomer.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_WAREHOUSE, internalCustomer.CustomerWarehouse)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_CUSTOMER, internalCustomer.Customer)).ToString();
        }

        /// <summary>
        /// Renders id, name and the all-groups flag, then the address block from its own Details
        /// overload. The explicit POS-group list is appended only when the warehouse is restricted.
        /// </summary>
        public static string Details(Warehouse warehouse)
        {
            StringBuilder sb = (new StringBuilder().AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, warehouse.Id)).
               AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, warehouse.Name)).AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_FOR_ALL_POS_GROUPS), String(warehouse.ValidForAllPosGroups)).AppendLine().
               AppendLine(Details(warehouse.Address)));
            // This follows the same restriction rule as the sale center and supplier overloads.
            if (!warehouse.ValidForAllPosGroups)
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_VALID_POS_GROUPS));
                foreach (PosGroup posGroup in warehouse.ValidPosGroups)
                {
                    sb.Append("\t").AppendLine(String(posGroup));
                }
            }           
            return sb.ToString();
        }

        /// <summary>
        /// Lists the discount's id, name and amount, then its type and mode as localized
        /// descriptions. Next comes a permission label on its own line with the nested permission
        /// details below it, followed by the two authorization flags.
        /// </summary>
        public static string Details(NamedDiscount discount)
        {
            return new StringBuilder().AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, discount.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, discount.Name)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_DISCOUNT, discount.RateOrCash)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TYPE, discount.Type.GetDescription(DEFAULT_LANGUAGE_CODE))).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_MODE, discount.Mode.GetDescription(DEFAULT_LANGUAGE_CODE))).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PERMISSION)).AppendLine(Details(discount.Permission)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_REQUIRES_AUTHORIZATION, String(discount.RequiresAuthorization))).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_PRINT_AUTHORIZATION_DOCUMENT, String(discount.PrintAuthorizationDocument))).
                ToString();
        }

        /// <summary>
        /// Writes the period's id, user name and business day, then the clock-in line with its time
        /// and the POS where it happened.
        /// </summary>
        public static string Details(WorkingPeriod period)
        {
            StringBuilder builder = new StringBuilder().
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, period.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_USER, period.User.Name)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_BUSINESS_DAY, period.BusinessDay)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_IN, period.In.When, period.In.Pos.Name));
            // The clock-out is handled through the Apply extension. Its lambda adds an out line
            // with the same time-and-POS layout as the clock-in line.
            period.Out.Apply(x => 
            {
                builder.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_OUT, x.When, x.Pos.Name));
            });
            return builder.ToString();
        }

        /// <summary>
        /// Renders a custom permission as three lines: id, name and the localized application type.
        /// </summary>
        public static string Details(CustomPermission permission)
        {
            return new StringBuilder().AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_ID, permission.Id)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_NAME, permission.Name)).
                AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Res.Msg.MSG_TYPE, permission.ApplicationType.GetDescription(DEFAULT_LANGUAGE_CODE))).ToString();
        }

        /// <summary>
        /// Only VAT rates with Enabled set are rendered, so a sequence with none enabled yields an
        /// empty string.
        /// </summary>
        public static string Details(IEnumerable<Vat> vats)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Vat v in vats.Where(x => x.Enabled))
            {
                // Each rate block holds id, name, VAT percentage and surcharge percentage, and
                // ends with an extra blank line that separates it from the next rate.
                sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_ID), v.Id).
                    AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_NAME), v.Name).
                    AppendLine().AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_VAT_PERCENTAGE), v.VatPercentage).AppendLine().
                    AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE,Res.Msg.MSG_SURCHARGE_PERCENTAGE, v.SurchargePercentage)).AppendLine().AppendLine();
            }
            return sb.ToString();
        }
    }
}
