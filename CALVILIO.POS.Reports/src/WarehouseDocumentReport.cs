/*
 * Builds a printable model of a purchase order, an incoming delivery note or a purchase invoice
 * from their edition DTOs. Each public factory turns the DTO lines into report lines, mixing in
 * comment lines as headers and spacers. It computes totals by accumulating the lines into a tax
 * table, applying document discounts and adding stored tax deltas. It then fills supplier,
 * company, status and notes through private setters that return the same instance so they can be
 * chained. Invoice totals are composed from one amount per delivery note.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using TaxTable = CALVILIO.POS.Common.Accounting.TaxTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Instances come only from the static factories because the constructor is private; apart from
    /// Status and HidePrices, every property is set only inside this class.
    /// </summary>
    public class WarehouseDocumentReport
    {
        /// <summary>
        /// Filled by Amount with the amount's non-zero taxes; each factory calls Amount once, so
        /// the list holds a single set of taxes.
        /// </summary>
        private readonly List<TaxAmount> taxes;

        public string CompanyFiscalName { get; private set; }
        public string CompanyCif { get; private set; }
        public DateTime Date { get; private set; }
        public string DocumentNumber { get; private set; }
        public string SupplierFiscalName { get; private set; }
        public string SupplierCif { get; private set; }
        public string Notes { get; private set; }
        public string SupplierStreet { get; private set; }
        public string SupplierCity { get; private set; }
        public string SupplierZipCode { get; private set; }
        public string SupplierContactName { get; private set; }
        public string CompanyStreet { get; private set; }
        public string CompanyCity { get; private set; }
        public string CompanyZipCode { get; private set; }
        public WarehouseDocumentLineReport[] Items { get; private set; }
        public decimal TotalGross { get; private set; }
        public decimal TotalTax { get; private set; }
        public decimal TotalSurcharge { get; private set; }
        public decimal TotalNet { get; private set; }
        public decimal TotalCashDiscount { get; private set; }
        public decimal TotalDiscountPercentage { get; private set; }
        public Boolean ApplySurcharge { get; private set; }
        /// <summary>
        /// Returns a new array on each read, so callers cannot change the internal list through it.
        /// </summary>
        public TaxAmount[] NonZeroTaxes => taxes.ToArray();
        public string DocumentType { get; private set; }
        public string Status { get; set; }
        public bool HidePrices { get; set; }

        /// <summary>
        /// For serie "FC", number 7 and document number "A12" this gives "FC/7-A12"; with number 0
        /// it gives the localized "new" text plus "-A12". Without a document number it gives
        /// "FC/7", or an empty string when the number is 0.
        /// </summary>
        private static string GetSerieAndDocumentNumber(SerialNumberDTO serialNumber, string documentNumber)
        {
			if (!string.IsNullOrEmpty(documentNumber))
				return string.Format("{0}-{1}", serialNumber.Number > 0 ? 
						string.Format("{0}/{1}", serialNumber.SerieName, serialNumber.Number) : 
						Localize.Text(Res.Msg.MSG_NEW), documentNumber);

			return string.Format("{0}", serialNumber.Number > 0 ?
					string.Format("{0}/{1}", serialNumber.SerieName, serialNumber.Number) : "");
        }

        /// <summary>
        /// Uses notes[0] for supplier, company and discounts, so at least one note is required; it
        /// passes a freshly created contact instead of a real one.
        /// </summary>
        public static WarehouseDocumentReport FromPurchaseInvoice(PurchaseInvoiceForEditionDTO invoice, IncomingDeliveryNoteForEditionDTO[] notes)
        {
            var r = new WarehouseDocumentReport(Localize.Text(Res.Doc.RDL_PURCHASE_INVOICE),
                                                invoice.Date,
                                                GetSerieAndDocumentNumber(invoice.SerialNumber, invoice.SupplierDocumentNumber),
                                                DeliveryNoteInInvoiceLines(notes).ToArray()
                                               )
                .Supplier(notes[0].Supplier, new ContactPersonDTO())
                .Company(notes[0].Company, notes[0].Warehouse);
            // A single note's own discounts are shown as the document totals; with several notes,
            // each note's discounts already appear as comment lines in the item list, so the
            // totals show zero.
            if (notes.Length == 1)
            {
                r.Amount(CreateAmount(invoice, notes), notes[0].CashDiscount, notes[0].DiscountPercentage);
            }
            else {
                r.Amount(CreateAmount(invoice, notes),0m,0m);
            }
            
            // Example: net 121.00 with payments of 100 and 21 gives pending 0 and the "totally
            // paid" text, while a single payment of 100 gives a pending amount of 21.00.
            var paid = invoice.Payments.Sum(x => x.Amount);
            var pending = r.TotalNet - paid;

            r.WithNotes(pending == decimal.Zero ? Localize.Text(Res.Doc.RDL_TOTALLY_PAID) : Localize.Text(Res.Doc.RDL_PENDING_AMOUNT, pending));
            r.WithStatus(invoice.Status.GetDescription());

            return r;
        }

        /// <summary>
        /// Produces, for each note: a header comment, a blank line, its item lines, and then, if it
        /// has any discount, a blank line followed by one line per non-zero discount. A blank
        /// separator follows every note except the last.
        /// </summary>
        private static List<WarehouseDocumentLineReport> DeliveryNoteInInvoiceLines(IncomingDeliveryNoteForEditionDTO[] notes)
        {
            var lines = new List<WarehouseDocumentLineReport>();
            foreach (var note in notes)
            {
                lines.Add(Comment(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_HEADER_LINE, GetSerieAndDocumentNumber(note.SerialNumber, note.SupplierDocumentNumber), note.Date, note.Warehouse.Name)));
                lines.Add(Comment());
                lines.AddRange(note.Lines.Select(ToReportLine));
                if ((note.CashDiscount != decimal.Zero) || (note.DiscountPercentage != decimal.Zero))
                {
                    lines.Add(Comment()); // Empty
                    if (note.CashDiscount != decimal.Zero)
                    {
                        lines.Add(Comment(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_CASH_DISCOUNT_LINE, Currency.Symbol, note.CashDiscount)));
                    }
                    if (note.DiscountPercentage != decimal.Zero)
                    {
                        lines.Add(Comment(Localize.Text(Res.Msg.MSG_INCOMING_DELIVERY_NOTE_DISCOUNT_PERCENTAGE_LINE, note.DiscountPercentage)));
                    }
                }
                // Compares by reference against the final array element, so only the last note
                // skips the trailing separator.
                if (note != notes.Last())
                {
                    lines.Add(Comment()); // Empty
                }
            }
            return lines;
        }

        /// <summary>
        /// The status text gets the delivery date appended when one is set. Warehouse and supplier
        /// notes, when present, become trailing comment lines after a blank line and a localized
        /// heading.
        /// </summary>
        public static WarehouseDocumentReport FromPurchaseOrder(PurchaseOrderForEditionDTO order,
                                                                ContactPersonDTO contact,
                                                                String warehouseAndSupplierNotes,
                                                                bool hidePrices)
        {
            var status = order.Status.GetDescription();
            if (order.DeliveryDate.HasValue)
            {
                status += " " + Localize.Text(Res.Doc.RDL_PURCHASE_ORDER_DELIVERY_DATE, order.DeliveryDate.Value);
            }

            var lines = order.Lines.Select(ToReportLine).ToList();
            if (!string.IsNullOrEmpty(warehouseAndSupplierNotes))
            {
                lines.Add(Comment());
                lines.Add(Comment(Localize.Text(Res.Doc.RDL_WAREHOUSE_NOTES)));
                lines.Add(Comment(warehouseAndSupplierNotes));
            }

            // Calling Amount before Supplier is harmless, because CreateAmount reads the surcharge
            // flag from order.Supplier directly and not from the ApplySurcharge property.
            return new WarehouseDocumentReport(Localize.Text(Res.Doc.RDL_PURCHASE_ORDER),
                                          order.OrderDate,
                                          GetSerieAndDocumentNumber(order.SerialNumber, order.SupplierDocumentNumber),
                                          lines.ToArray()
                                         )
                .Amount(CreateAmount(order), order.CashDiscount, order.DiscountPercentage)
                .Supplier(order.Supplier, contact) // Se calcula el importe a partir de supplier.applySurcharge
                .Company(order.Company, order.Warehouse)
                .WithStatus(status)
                .WithNotes(order.Notes)
                .WithHidePrices(hidePrices);
        }

        /// <summary>
        /// Builds the same layout as an order but without warehouse notes or hidden prices; the
        /// status is left empty.
        /// </summary>
        public static WarehouseDocumentReport FromIncomingDeliveryNote(IncomingDeliveryNoteForEditionDTO note, ContactPersonDTO contact)
        {
            return new WarehouseDocumentReport(Localize.Text(Res.Doc.RDL_INCOMING_DELIVERY_NOTE),
                                          note.Date,
                                          GetSerieAndDocumentNumber(note.SerialNumber, note.SupplierDocumentNumber),
                                          note.Lines.Select(ToReportLine).ToArray()
                                         )
                .Amount(CreateAmount(note), note.CashDiscount, note.DiscountPercentage)
                .Supplier(note.Supplier, contact)
                .Company(note.Company, note.Warehouse)
                .WithStatus(string.Empty) // Un Incoming Delivery Note puede estar en borrador pero es irrelevante en el contexto
                                          // del alabarán ya que una vez que existe es revisable.
                .WithNotes(note.Notes);
        }

        /// <summary>
        /// Combines one amount per note, takes the surcharge flag from the first note's supplier,
        /// and applies invoice-level tax deltas on top of the combined result.
        /// </summary>
        private static AbstractAmount CreateAmount(PurchaseInvoiceForEditionDTO invoice, IncomingDeliveryNoteForEditionDTO[] notes)
        {
            return new CompositeAmount(notes.Select(CreateAmount), notes.First().Supplier.ApplySurcharge, false, CreateAdjustment(invoice, notes));
        }

        /// <summary>
        /// Each line goes into the tax table under its VAT id. The line's percentage is turned into
        /// a fraction, so 10 becomes 0.10, and the helper turns its cash discount amount into a
        /// rate.
        /// </summary>
        private static AbstractAmount CreateAmount(IncomingDeliveryNoteForEditionDTO note)
        {
            var h = new LineAmountHelper();
            TaxTable taxTable = new TaxTable(false, note.Supplier.ApplySurcharge, 5);
            foreach (var l in note.Lines)
            {
                decimal cdr = h.GetCashDiscountRate(l.QuantityInPurchaseUnit, l.PricePerPurchaseUnit, l.DiscountPercentage / 100, l.CashDiscount, 5);
                taxTable.Accumulate(l.Product.VatId, l.Product.VatRate, l.Product.SurchargeRate, l.PricePerPurchaseUnit, l.QuantityInPurchaseUnit, l.DiscountPercentage / 100, cdr);
            }
            // Converts the note-level cash discount amount into a rate relative to the accumulated
            // table, so both note-level discounts can be applied together as rates.
            decimal percentCashDiscount = taxTable.GetCashDiscountRateIfWereApplied(note.DiscountPercentage / 100, note.CashDiscount);
            taxTable.ApplyDiscounts(note.DiscountPercentage / 100, percentCashDiscount);
            // Passes the table through a closure together with the stored tax deltas; the table is
            // already final at this point.
            return new DynamicAdjustmentAmount(() => { return taxTable; }, CreateAdjustment(note));
        }

        /// <summary>
        /// Keeps only stored deltas whose VAT id still occurs in a line. For example, with lines
        /// using VAT ids {1, 3} and deltas for ids 1 and 2, only the delta for id 1 is applied, so
        /// deltas for VAT groups no longer in use do not change the totals.
        /// </summary>
        private static TaxAdjustment CreateAdjustment(IncomingDeliveryNoteForEditionDTO note)
        {
            TaxAdjustment r = new TaxAdjustment(5);
            var currentVatIds = note.Lines.Select(x => x.Product.VatId).Distinct().ToArray();
            TaxDelta[] deltas = note.TaxDeltas
                .Where(x => currentVatIds.Contains(x.VatId))
                .Select(x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray();
            r.Set(deltas);
            return r;
        }

        /// <summary>
        /// Same filter as for a single note, but the allowed VAT ids are gathered from the lines of
        /// all notes, and the deltas come from the invoice.
        /// </summary>
        private static TaxAdjustment CreateAdjustment(PurchaseInvoiceForEditionDTO invoice, IncomingDeliveryNoteForEditionDTO[] notes)
        {
            TaxAdjustment r = new TaxAdjustment(5);
            var currentVatIds = notes.SelectMany(l => l.Lines.Select(x => x.Product.VatId)).Distinct().ToArray();

            TaxDelta[] deltas = invoice.TaxDeltas
                .Where(x => currentVatIds.Contains(x.VatId))
                .Select(x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray();
            r.Set(deltas);
            
            return r;
        }

        /// <summary>
        /// Mirrors the delivery-note calculation but uses the ordered quantity of each line.
        /// </summary>
        private static AbstractAmount CreateAmount(PurchaseOrderForEditionDTO order)
        {
            var helper = new LineAmountHelper();
            TaxTable taxTable = new TaxTable(false, order.Supplier.ApplySurcharge, 5);
            foreach (var l in order.Lines)
            {
                decimal cashDiscountRate = helper.GetCashDiscountRate(l.OrderedQuantityInPurchaseUnit, l.PricePerPurchaseUnit, l.DiscountPercentage / 100, l.CashDiscount, 5);
                taxTable.Accumulate(l.Product.VatId, l.Product.VatRate, l.Product.SurchargeRate, l.PricePerPurchaseUnit, l.OrderedQuantityInPurchaseUnit, l.DiscountPercentage / 100, cashDiscountRate);
            }
            decimal percentCashDiscount = taxTable.GetCashDiscountRateIfWereApplied(order.DiscountPercentage / 100, order.CashDiscount);
            taxTable.ApplyDiscounts(order.DiscountPercentage / 100, percentCashDiscount);
            return new DynamicAdjustmentAmount(() => { return taxTable; }, CreateAdjustment(order));
        }

        /// <summary>
        /// Filters the order's stored deltas to the VAT ids still present in its lines.
        /// </summary>
        private static TaxAdjustment CreateAdjustment(PurchaseOrderForEditionDTO order)
        {
            TaxAdjustment r = new TaxAdjustment(5);
            var currentVatIds = order.Lines.Select(x => x.Product.VatId).Distinct().ToArray();

            TaxDelta[] deltas = order.TaxDeltas
                .Where(x => currentVatIds.Contains(x.VatId))
                .Select(x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray();
            r.Set(deltas);


            return r;
        }

        /// <summary>
        /// Computes the total and cash-discount rate with the same helper inputs that CreateAmount
        /// uses, so the printed line figures match what was accumulated into the tax table. Lot
        /// details go into the description.
        /// </summary>
        private static WarehouseDocumentLineReport ToReportLine(IncomingDeliveryNoteLineForEditionDTO line)
        {
            var helper = new LineAmountHelper();
            return new WarehouseDocumentLineReport()
            {
                Product = GetProductDescription(line.Product, line.Lot),
                IsComment = false,
                PurchaseUnit = line.Product.Unit.Name,
                PricePerPurchaseUnit = line.PricePerPurchaseUnit,
                QuantityInPurchaseUnits = line.QuantityInPurchaseUnit,
                CashDiscount = line.CashDiscount,
                DiscountPercentage = line.DiscountPercentage,
                TotalAmount = helper.GetTotalAmount(line.QuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.DiscountPercentage / 100, line.CashDiscount, 5),
                CashDiscountRate = helper.GetCashDiscountRate(line.QuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.DiscountPercentage / 100, line.CashDiscount, 5),
                Notes = line.Notes
            };
        }

        /// <summary>
        /// Same mapping as for delivery-note lines, except that it uses the ordered quantity and
        /// has no lot.
        /// </summary>
        private static WarehouseDocumentLineReport ToReportLine(PurchaseOrderLineForEditionDTO line)
        {
            var helper = new LineAmountHelper();
            return new WarehouseDocumentLineReport()
            {
                Product = GetProductDescription(line.Product),
                IsComment = false,
                PurchaseUnit = line.Product.Unit.Name,
                PricePerPurchaseUnit = line.PricePerPurchaseUnit,
                QuantityInPurchaseUnits = line.OrderedQuantityInPurchaseUnit,
                CashDiscount = line.CashDiscount,
                DiscountPercentage = line.DiscountPercentage,
                TotalAmount = helper.GetTotalAmount(line.OrderedQuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.DiscountPercentage / 100, line.CashDiscount, 5),
                CashDiscountRate = helper.GetCashDiscountRate(line.OrderedQuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.DiscountPercentage / 100, line.CashDiscount, 5),
                Notes = line.Notes
            };
        }

        /// <summary>
        /// Builds a multi-line description with CRLF breaks and four-space indents, for example
        /// "Shirt", then "Ref X1", then "M / Blue". The size/colour line appears if either id is
        /// non-zero, so one of its two names may be blank. The lot line appears only for a non-null
        /// lot with a non-zero id.
        /// </summary>
        private static string GetProductDescription(PurchasedProductDTO product, LotInDocumentDTO lot = null)
        {
            var sb = new StringBuilder(product.Name);
            if (!string.IsNullOrEmpty(product.SupplierReference))
            {
                sb.AppendFormat("\r\n    {0} {1}", Localize.Text(Res.Msg.MSG_PRODUCT_REFERENCE_DESCRIPTION_IN_DOCUMENT_LINE), product.SupplierReference);
            }
            if ((product.Color.Id != 0) || (product.Size.Id != 0))
            {
                sb.AppendFormat("\r\n    {0} / {1}", product.Size.Name, product.Color.Name);
            }
            if (lot != null && lot.Id != 0)
            {
                sb.AppendFormat("\r\n    {0}: {1}", Localize.Text(Res.Msg.MSG_LOT_DESCRIPTION_IN_DOCUMENT_LINE),lot.Number);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The tax list is created here so that Amount can append to it; prices stay visible unless
        /// the order factory calls WithHidePrices.
        /// </summary>
        private WarehouseDocumentReport(string documentType, DateTime date, string number, WarehouseDocumentLineReport[] items)
        {
            this.Date = date;
            this.DocumentNumber = number;
            this.DocumentType = documentType;
            this.Items = items;
            this.taxes = new List<TaxAmount>();
            this.HidePrices = false;
        }

        /// <summary>
        /// An address counts as empty only when street, region, city and zip code are all null or
        /// empty; region is checked here even though it is never copied.
        /// </summary>
        private bool AddressIsEmpty(AddressDTO address)
        {
            return string.IsNullOrEmpty(address.Street) && string.IsNullOrEmpty(address.Region) && string.IsNullOrEmpty(address.City) && string.IsNullOrEmpty(address.ZipCode);
        }

        /// <summary>
        /// The contact's address replaces the supplier's as a whole whenever any of its fields is
        /// set, so fields from the two addresses are never mixed; the contact name always comes
        /// from the contact.
        /// </summary>
        private WarehouseDocumentReport Supplier(SupplierDetailsDTO supplier, ContactPersonDTO contact)
        {
            this.SupplierCif = supplier.Cif;
            this.SupplierFiscalName = supplier.FiscalName;
            this.SupplierCity = AddressIsEmpty(contact.Address) ? supplier.Address.City : contact.Address.City;
            this.SupplierStreet = AddressIsEmpty(contact.Address) ? supplier.Address.Street : contact.Address.Street;
            this.SupplierZipCode = AddressIsEmpty(contact.Address) ? supplier.Address.ZipCode : contact.Address.ZipCode;
            this.SupplierContactName = contact.Name;
            this.ApplySurcharge = supplier.ApplySurcharge;
            return this;
        }

        private WarehouseDocumentReport WithNotes(String notes)
        {
            this.Notes = notes;
            return this;
        }

        /// <summary>
        /// Fiscal name and CIF come from the warehouse when it is flagged to use its own fiscal
        /// info; the address always comes from the warehouse.
        /// </summary>
        private WarehouseDocumentReport Company(CompanyDTO company, WarehouseInListDTO warehouse)
        {
            this.CompanyFiscalName = warehouse.UseFiscalInfoInDocuments ? warehouse.FiscalName : company.FiscalName;
            this.CompanyCif = warehouse.UseFiscalInfoInDocuments ? warehouse.Cif : company.Cif;
            CompanyCity = warehouse.City;
            CompanyStreet = warehouse.Street;
            CompanyZipCode = warehouse.ZipCode;
            return this;
        }

        private WarehouseDocumentReport WithStatus(String status)
        {
            this.Status = status;
            return this;
        }

        /// <summary>
        /// Copies the computed totals from the amount. The two discount values are the
        /// document-level inputs, shown as given and not derived here.
        /// </summary>
        private WarehouseDocumentReport Amount(AbstractAmount amount, decimal totalCashDiscount = 0, decimal totalDiscountPercentage = 0)
        {
            this.TotalGross = amount.Gross;
            this.TotalNet = amount.Net;
            this.TotalSurcharge = amount.Surcharge;
            this.TotalTax = amount.Tax;
            this.TotalCashDiscount = totalCashDiscount;
            this.TotalDiscountPercentage = totalDiscountPercentage;
            this.taxes.AddRange(amount.NonZeroTaxes);
            return this;
        }

        private WarehouseDocumentReport WithHidePrices(bool hidePrices)
        {
            this.HidePrices = hidePrices;
            return this;
        }

        /// <summary>
        /// Comment lines carry their text in the Product field, and null becomes an empty string; a
        /// call with no text gives a blank spacer line.
        /// </summary>
        private static WarehouseDocumentLineReport Comment(String text = null)
        {
            return new WarehouseDocumentLineReport() { IsComment = true, Product = text ?? String.Empty };
        }
    }
}
