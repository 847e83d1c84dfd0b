/*
 * Builds multi-line, human-readable audit descriptions of warehouse documents (delivery notes,
 * purchase invoices, purchase orders, inventories, stock changes, productions), calculated cost
 * prices, buyer customers and printing templates. Each Details overload takes one entity and
 * assembles its text in a StringBuilder. Header fields come first, one per line. Where the entity
 * has lines, a heading follows with one tab-indented row per line. Every label and format string
 * comes from Localize.Text with DEFAULT_LANGUAGE_CODE, so the text is produced in that one
 * language whatever the caller's language. Some overloads call other Details overloads of this
 * partial class for nested parts such as an address or template parameters.
 */
using System;
using System.Text;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Services
{
    public static partial class Audit
    {
        /// <summary>
        /// Describes an incoming delivery note: header fields, then one row per line with product,
        /// quantity, unit price, any line discounts and the line total. It reads note.Lines and
        /// each line's Product.Unit directly, so these must be loaded and non-null.
        /// </summary>
        public static string Details(IncomingDeliveryNote note)
        {
            // Each localized text is used as a composite format string, so its placeholders must
            // match the arguments passed here. A placeholder index beyond those arguments makes
            // AppendFormat throw FormatException. The discount rate is a fraction shown as a
            // percentage, so 0.15 is written as 15. The cash discount text takes two arguments:
            // the currency symbol first, then the amount.
            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), note.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER), String(note.Supplier)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(note.Warehouse)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NUMBER), String(note.SerialNumber)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_DOCUMENT_NUMBER), note.SupplierDocumentNumber).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), note.Date).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STATUS), note.Status.GetDescription()).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DISCOUNT_PERCENTAGE), note.DiscountRate * 100).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CASH_DISCOUNT), Currency.Symbol, note.CashDiscount).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_GROSS_AMOUNT), note.Amount.Gross).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NET_AMOUNT), note.Amount.Net).AppendLine();

            // The heading is written even when the note has no lines, so an empty note still ends
            // with it.
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINES));
            foreach (IncomingDeliveryNoteLine line in note.Lines)
            {
                // The product text and the line fields are appended with no separators of their
                // own, so any spacing or punctuation between them must come from the localized
                // texts. The purchase unit name is the second argument of the quantity text.
                sb.Append("\t").Append(String(line.Product))
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_QUANTITY_IN_PURCHASE_UNIT), line.QuantityInPurchaseUnit, line.Product.Unit.Name)
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRICE_PER_PURCHASE_UNIT), line.PricePerPurchaseUnit);

                // Line-level discounts are written only when present, so a line without them shows
                // just quantity, price and total.
                if (line.HasCashDiscount)
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_CASH_DISCOUNT), line.CashDiscount);
                }

                if (line.HasDiscountRate)
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_DISCOUNT_PERCENTAGE), line.DiscountPercentage);
                }

                // Only the total ends the row with a line break, which keeps each note line on one
                // line of text.
                sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TOTAL), line.TotalAmount).AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Describes a purchase invoice: header amounts and payment status, then the delivery notes
        /// it covers and, if there are any, its payments.
        /// </summary>
        public static string Details(PurchaseInvoice invoice)
        {
            // An invoice has no single warehouse, so the warehouses of all its delivery notes are
            // joined with ", " into one value. Duplicates are kept, so two notes from the same
            // warehouse list it twice. With no notes the value is empty.
            var warehouses = string.Join(", ", invoice.DeliveryNotes.Select(x => String(x.Warehouse)).ToArray());

            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), invoice.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER), String(invoice.Supplier)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), warehouses).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NUMBER), String(invoice.SerialNumber)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_DOCUMENT_NUMBER), invoice.SupplierDocumentNumber).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), invoice.Date).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_GROSS_AMOUNT), invoice.Amount.Gross).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NET_AMOUNT), invoice.Amount.Net).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PAID_AMOUNT), invoice.PaidAmount).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PENDING_AMOUNT), invoice.PendingAmount).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STATUS), invoice.Status.GetDescription()).AppendLine();

            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DELIVERY_NOTES));

            // Each delivery note is summarised by its date, number, supplier document number and
            // warehouse, separated by " / ".
            foreach (IncomingDeliveryNote deliveryNote in invoice.DeliveryNotes)
            {
                sb.Append("\t").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), deliveryNote.Date).Append(" / ")
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NUMBER), String(deliveryNote.SerialNumber)).AppendLine().Append(" / ")
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_DOCUMENT_NUMBER), deliveryNote.SupplierDocumentNumber).Append(" / ")
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(deliveryNote.Warehouse)).AppendLine();
            }

            // The payments heading is written only when at least one payment exists, so an unpaid
            // invoice ends after its delivery notes.
            if (invoice.Payments.Any())
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PAYMENTS));

                foreach (PurchaseInvoicePayment payment in invoice.Payments)
                {
                    sb.Append("\t").AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), payment.Date).Append(" / ")
                        .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PAYMENT_METHOD), payment.Method.Name).Append(" / ")
                        .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PAID_AMOUNT), payment.Amount).AppendLine();
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Describes a purchase order in the same shape as a delivery note, but with both ordered
        /// and delivered dates, and ordered and delivered quantities per line. Unlike the delivery
        /// note and invoice overloads, it passes the serial number to the text as is rather than
        /// through the String helper.
        /// </summary>
        public static string Details(PurchaseOrder order)
        {
            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), order.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER), String(order.Supplier)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(order.Warehouse)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NUMBER), order.SerialNumber).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_DOCUMENT_NUMBER), order.SupplierDocumentNumber).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ORDERED_DATE), order.OrderDate).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DELIVERED_DATE), order.DeliveryDate).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DISCOUNT_PERCENTAGE), order.DiscountRate * 100).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CASH_DISCOUNT), Currency.Symbol, order.CashDiscount).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_GROSS_AMOUNT), order.Amount.Gross).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NET_AMOUNT), order.Amount.Net).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STATUS), order.Status.GetDescription()).AppendLine();

            // Each order row is built like a delivery note row, except that no unit name is passed
            // with the quantities.
            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINES));
            foreach (PurchaseOrderLine line in order.Lines)
            {
                sb.Append("\t").Append(String(line.Product))
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ORDERED_QUANTITY_IN_PURCHASE_UNIT), line.OrderedQuantityInPurchaseUnit)
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DELIVERED_QUANTITY_IN_PURCHASE_UNIT), line.DeliveredQuantityInPurchaseUnit)
                    .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRICE_PER_PURCHASE_UNIT), line.PricePerPurchaseUnit);

                if (line.HasCashDiscount)
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_CASH_DISCOUNT), line.CashDiscount);
                }

                if (line.HasDiscountRate)
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINE_DISCOUNT_PERCENTAGE), line.DiscountPercentage);
                }

                sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TOTAL), line.TotalAmount).AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Describes an inventory: header fields, then either its lines or its counts, depending on
        /// its state.
        /// </summary>
        public static string Details(Inventory inventory)
        {
            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), inventory.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), inventory.Date).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(inventory.Warehouse)).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REASON), inventory.Reason).AppendLine();

            // A draft inventory is listed from its lines, with expected stock, actual stock and
            // their difference in sale units. Any other state is listed from its counts instead.
            if (inventory.State == InventoryState.Draft)
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINES));
                foreach (InventoryLine line in inventory.Lines)
                {
                    sb.Append("\t").Append(String(line.Product))
                        .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_EXPECTED_STOCK), line.ExpectedStockInSaleUnit)
                        .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ACTUAL_STOCK), line.ActualStockInSaleUnit, line.DifferenceInSaleUnit).AppendLine();
                }
            }
            else
            {
                sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUNTS));
                // Each count gets one tab of indent and its lines two tabs, which gives a
                // two-level listing of count, then products.
                foreach (InventoryCount count in inventory.Counts)
                {
                    sb.Append("\t").Append(String(count)).AppendLine();
                    foreach (InventoryCountLine line in count.Lines)
                    {
                        sb.Append("\t\t").Append(String(line.Product))
                            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_QUANTITY), line.Quantity)
                            .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ACTUAL_STOCK), line.ActualStockInSaleUnit, line.ActualStockInSaleUnit).AppendLine();
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Describes a stock change: its type, the warehouse or warehouses involved, the reason and
        /// a quantity per product.
        /// </summary>
        public static string Details(StockChange stockChange)
        {
            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), stockChange.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), stockChange.Date).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TYPE), stockChange.Type.GetDescription(DEFAULT_LANGUAGE_CODE)).AppendLine();

            // Only a transfer reads TransferDetails, and it writes the source warehouse first.
            // Both warehouse rows use the same label, so for a transfer the first is the origin
            // and the second the destination. Other types never touch TransferDetails.
            if (stockChange.Type == StockChangeType.Transfer)
            {
                sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(stockChange.TransferDetails.FromWarehouse)).AppendLine();
            }

            sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(stockChange.ToWarehouse)).AppendLine()
              .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REASON), stockChange.Reason).AppendLine();

            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINES));
            foreach (StockChangeLine line in stockChange.Lines)
            {
                sb.Append("\t").Append(String(line.Product))
                  .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_QUANTITY), line.Quantity).AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Describes a production document: header fields, then each produced line with its
        /// quantity and the lots it generated.
        /// </summary>
        public static string Details(Production production)
        {
            var sb = new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), production.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATE), production.Date).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NUMBER), production.DocumentNumber).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NOTES), production.Notes).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE), String(production.Warehouse)).AppendLine();

            sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LINES));
            foreach (ProductionLine line in production.Lines)
            {
                sb.Append("\t").Append(String(line.Product));
                // The quantity shown depends on whether the line has an Owner. With one, the
                // quantity in stock unit is used; without one, the quantity in production unit is
                // used. Both cases use the same text and the stock unit name.
                if (line.Owner != null)
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_QUANTITY_IN_PRODUCTION_UNIT), line.QuantityInStockUnit, line.StockUnit.Name);
                }
                else
                {
                    sb.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_QUANTITY_IN_PRODUCTION_UNIT), line.QuantityInProductionUnit, line.StockUnit.Name);
                }
                sb.AppendLine();

                // The lambda writes each generated lot on its own tab-indented line below the
                // product row. Here the lot number goes to Localize.Text itself as an argument
                // instead of being formatted through AppendFormat.
                line.QuantityByLots.Each(q => sb.Append("\t").Append(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_GENERATED_LOT, q.Lot.LotNumber)).AppendLine());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one line per calculated cost price, giving the product name, the old price and
        /// the new price.
        /// </summary>
        public static string Details(CalculatedCostPriceDTO[] costPrices)
        {
            var sb = new StringBuilder();
            costPrices.Each(x => sb.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CALCULATED_COST_PRICE, x.ProductName, x.OldCostPrice, x.NewCostPrice)));

            return sb.ToString();
        }

        /// <summary>
        /// Describes a buyer customer by its fiscal identity fields. The text from the Details
        /// overload for its address follows as the final line.
        /// </summary>
        public static string Details(BuyerCustomer customer)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CIF), customer.Cif).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FISCAL_NAME), customer.FiscalName).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BUSINESS_NAME), customer.BusinessName).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COUNTRY_CODE), customer.CountryCode).AppendLine()
                .AppendLine(Details(customer.Address)).ToString();
        }

        /// <summary>
        /// Describes an ESC/POS template by id, name and base configuration description. The
        /// parameters text from the Details overload for its parameters is then appended with no
        /// extra line break.
        /// </summary>
        public static string Details(EscPosTemplate template)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), template.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), template.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BASE_TEMPLATE), template.Configuration.Description).AppendLine()
                .Append(Details(template.Parameters)).ToString();
        }

        /// <summary>
        /// Built like the ESC/POS case, except that the third field is the description of the RDL
        /// template's body.
        /// </summary>
        public static string Details(RdlTemplate template)
        {
            return new StringBuilder()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID), template.Id).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME), template.Name).AppendLine()
                .AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TEMPLATE_BODY_DESCRIPTION), template.Body.Description).AppendLine()
                .Append(Details(template.Parameters)).ToString();
        }
    }
}
