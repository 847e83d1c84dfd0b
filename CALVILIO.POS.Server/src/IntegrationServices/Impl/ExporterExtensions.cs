/*
 * Maps stored point-of-sale documents (delivery notes, invoices, tickets, sales orders and
 * incoming warehouse delivery notes) to export models. Each public ToModel extension builds the
 * document model and calls smaller converters for users, points of sale, customers, payments,
 * totals, lines and products. Optional fields are wrapped in found or not-found markers keyed by
 * the field name. Several converters query UnitOfWork.CurrentSession for customers, products,
 * related sales orders, and invoice or cancellation rows, so they must run while a current session
 * is available. Status strings come from the frozen flag plus those queries, while incoming notes
 * get suppliers and purchase orders from delegates the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Loyalty;

using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;

using Documents = CALVILIO.POS.Common.Documents;
using Offers = CALVILIO.POS.Domain.Offers;
using Res = CALVILIO.POS.Common.Localization.Res;
using Restaurant = CALVILIO.POS.Common.Restaurant;
using Warehouse = CALVILIO.POS.Domain.Warehouse;

using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.Stack;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common.Documents;
using NHibernate.Mapping;
using CALVILIO.POS.Server.Extensions;
using Address = CALVILIO.POS.Common.Restaurant.Address;
using CALVILIO.POS.Domain.Loyalty;
using Catalogue = CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common.Restaurant;


namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Holds no fields; results come from the entities passed in, from queries on the current
    /// session and, for incoming notes, from the caller's delegates.
    /// </summary>
    public static class ExporterExtensions
    {
        # region Documents

        /// <summary>
        /// Builds a delivery note export from its serial number, point of sale, user, ticket and
        /// customer. The embedded ticket is mapped with ignoreRelatedSalesOrder false, so the
        /// ticket conversion also runs the sales-order query. Once the note is frozen, working out
        /// its status costs a database round trip. A null or an empty customer document number is
        /// reported as not found rather than as an empty value.
        /// </summary>
        public static DeliveryNoteModel ToModel(this DeliveryNote note)
        {
            return new DeliveryNoteModel
            {
                Serie = note.SerialNumber.SerieName,
                Number = note.SerialNumber.Number,
                Pos = note.Pos.ToModel(),
                User = note.User.ToModel(),
                SaleCenter = note.Ticket.ToSaleCenterModel(),
                Customer = note.Customer.ToModel().Value,
                Status = GetStatus(note),
                AutoPrepare = XOptionalNullable<DocumentModelAutoPrepare>.NotFound("AutoPrepare"),
                AutoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound("AutoPrint"),
                Ticket = note.Ticket.ToModel(note.User, note.Pos, false),
                Workplace = note.Pos.Workplace.ToModel(),
                Notes = note.Notes.AsOptional("Notes"),
                CustomerDocumentNumber = string.IsNullOrEmpty(note.CustomerDocumentNumber) ? XOptionalNullable<string>.NotFound("CustomerDocumentNumber") : note.CustomerDocumentNumber.AsFound("CustomerDocumentNumber"),
                DeliveryAddress = note.DeliveryAddress.ToModel(),
                RelatedDeliveryNote = note.RelatedDeliveryNote.ToRelatedDeliveryNoteModel(),
                ProcessedDate = note.ProcessedDate.AsOptional("ProcessedDate")
            };
        }
        /// <summary>
        /// A note that is not frozen is Pending. A frozen note with an InvoiceItem row pointing at
        /// its id with item type D is Invoiced, and any other frozen note is Cancelled. Example: a
        /// frozen note with id 42 and an InvoiceItem row (ItemId 42, ItemType D) yields Invoiced.
        /// </summary>
        private static string GetStatus(DeliveryNote note)
        {
            if (!note.IsFrozen)
                return "Pending";

            // UniqueResult gives null when no row matches, so HasValue turns the probe into a yes
            // or no; more than one matching row makes NHibernate's UniqueResult throw.
            var hasInvoice = UnitOfWork.CurrentSession
                .CreateSQLQuery("select 1 from InvoiceItem where ItemId = :noteId and ItemType = 'D'")
                .SetParameter("noteId", note.Id)
                .UniqueResult<int?>()
                .HasValue;

            if (hasInvoice)
                return "Invoiced";

            return "Cancelled";
        }

        /// <summary>
        /// Flattens an invoice into header fields, one item model per invoice item, its payments
        /// and its totals. VatIncluded is true only for the VatIncluded ticket type. Closing
        /// payments come first, flagged as ordinary payments, followed by prepayments flagged
        /// IsPrepayment. TicketBAI XML and the Verifactu QR URL are sent only when the invoice
        /// carries that data; otherwise those fields are marked not found.
        /// </summary>
        public static InvoiceModel ToModel(this Invoice invoice)
        {
            return new InvoiceModel
            {
                Serie = invoice.SerialNumber.SerieName,
                Number = invoice.SerialNumber.Number,
                BusinessDay = invoice.BusinessDay,
                VatIncluded = invoice.TicketType == Common.Restaurant.TicketType.VatIncluded,
                PrintCount = invoice.PrintCount,
                Date = invoice.CreationDate,
                AutoPrepare = XOptionalNullable<DocumentModelAutoPrepare>.NotFound("AutoPrepare"),
                AutoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound("AutoPrint"),
                Customer = invoice.Customer.ToModel(),
                Pos = invoice.Pos.ToModel(),
                Workplace = invoice.Pos.Workplace.ToModel(),
                User = invoice.User.ToModel(),
                RelatedInvoice = invoice.RelatedInvoice.ToRelatedInvoiceModel(),

                DocumentType = invoice.Type.AsFound("DocumentType"),

                InvoiceItems = invoice.Items.Select(x => ToInvoiceItemModel(invoice, x)).ToArray(),
                Payments =
                    invoice.ClosingPayments.Select(x => x.ToModel(false))
                    .Concat(invoice.Prepayments.Select(x => x.ToModel(true)))
                    .ToArray(),
                Totals = invoice.Amount.ToModel(),
                FixTotalToPayments = XOptionalNullable<bool>.NotFound("FixTotalToPayments"),
                TicketBAIData = invoice.HasTicketBAIData
                    ? XOptionalNullable<string>.Found("TicketBAIData", invoice.TicketBAIData.XmlDetails)
                    : XOptionalNullable<string>.NotFound("TicketBAIData"),
                ProcessedDate = invoice.ProcessedDate.AsOptional("ProcessedDate"),
                RefundSource = invoice.RefundSource.AsOptional("RefundSource"),
                URL = invoice.HasVerifactuData ? XOptionalNullable<string>.Found("URL", invoice.VerifactuData.QrUrl) : XOptionalNullable<string>.NotFound("URL")
            };
        }
        /// <summary>
        /// An invoice holds either one ticket (SingleTicket) or delivery notes, and the content
        /// type decides how each item is read. For a single ticket, the user and point of sale come
        /// from the invoice itself. For delivery notes they come from each note, so the items of
        /// one invoice can show different users or points of sale.
        /// </summary>
        private static InvoiceItemModel ToInvoiceItemModel(Invoice invoice, IInvoiceItem item)
        {
            var model = new InvoiceItemModel();

            // The As casts depend on the content type matching the real item kind; a delivery-note
            // item is unwrapped to the ticket it carries.
            var ticket = invoice.ContentType == InvoiceContentType.SingleTicket ? item.As<Ticket>() : item.As<DeliveryNote>().Ticket;
            var user = invoice.ContentType == InvoiceContentType.SingleTicket ? invoice.User : item.As<DeliveryNote>().User;
            var pos = invoice.ContentType == InvoiceContentType.SingleTicket ? invoice.Pos : item.As<DeliveryNote>().Pos;

            if (invoice.ContentType == InvoiceContentType.SingleTicket)
            { 
                // T marks a ticket item. Ticket items have no serie, number or customer document
                // number of their own, so those fields are marked not found.
                model.ContentType = "T";
                model.Serie = XOptionalNullable<string>.NotFound("Serie");
                model.Number = XOptionalNullable<int>.NotFound("Number");
                model.CustomerDocumentNumber = XOptionalNullable<string>.NotFound("CustomerDocumentNumber");

                // The delivery address is taken from the sales order linked to the ticket, if one
                // exists; with no order, DeliveryAddress keeps the model's initial value. The
                // lookup throws if more than one order points at the ticket.
                var order = GetRelatedSalesOrder(item.As<Ticket>());
                if (order!=null)
                {
                    model.DeliveryAddress = ToDeliveryAddressModel(order.DeliveryAddress).AsFound("DeliveryAddress");                                
                }
            }
            else
            {
                // D marks a delivery-note item, which exports its own serie, number and delivery
                // address, plus its customer document number when that is non-empty.
                model.ContentType = "D";
                model.Serie = item.As<DeliveryNote>().SerialNumber.SerieName.AsFound("Serie");
                model.Number = item.As<DeliveryNote>().SerialNumber.Number.AsFound("Number");
                model.DeliveryAddress = ToDeliveryAddressModel(item.As<DeliveryNote>().DeliveryAddress).AsFound("DeliveryAddress");
                model.CustomerDocumentNumber = string.IsNullOrEmpty(item.As<DeliveryNote>().CustomerDocumentNumber) ? XOptionalNullable<string>.NotFound("CustomerDocumentNumber") : item.As<DeliveryNote>().CustomerDocumentNumber.AsFound("CustomerDocumentNumber");
            }

            model.Pos = pos.ToModel();
            model.User = user.ToModel();
            // The ticket is mapped with ignoreRelatedSalesOrder false, so a ticket item runs the
            // sales-order query a second time here, after the one above.
            model.Ticket = ticket.ToModel(user, pos, false);
            // Ticket items never carry a related delivery note; a delivery-note item passes on the
            // note that its own note points to.
            model.RelatedDeliveryNote = ToRelatedDeliveryNoteModel(invoice.ContentType, item);

            return model;
        }
        /// <summary>
        /// Copies the four address parts and returns the bare model, which the caller wraps with
        /// AsFound; the public Address extension returns it already wrapped.
        /// </summary>
        private static DeliveryAddressModel ToDeliveryAddressModel(Address address)
        {
            return new DeliveryAddressModel
            {
                Street = address.Street,
                City = address.City,
                Region = address.Region,
                ZipCode = address.ZipCode
            };
        }
        /// <summary>
        /// Branches on content type first, so a ticket item is never cast to a delivery note.
        /// </summary>
        private static XOptional<RelatedDeliveryNoteModel> ToRelatedDeliveryNoteModel(InvoiceContentType contentType, IInvoiceItem item)
        {
            return contentType == InvoiceContentType.SingleTicket ? XOptionalNullable<RelatedDeliveryNoteModel>.NotFound("RelatedDeliveryNote")
                                                            : item.As<DeliveryNote>().RelatedDeliveryNote.ToRelatedDeliveryNoteModel();
        }
        /// <summary>
        /// Reduces a related note to its serie and number. A null note gives a null model, which is
        /// handed to AsOptional under the RelatedDeliveryNote key.
        /// </summary>
        private static XOptional<RelatedDeliveryNoteModel> ToRelatedDeliveryNoteModel(this DeliveryNote relatedDeliveryNote)
        { 
            return (relatedDeliveryNote == null ? null : new RelatedDeliveryNoteModel
            {
                Serie = relatedDeliveryNote.SerialNumber.SerieName,
                Number = relatedDeliveryNote.SerialNumber.Number
            }).AsOptional("RelatedDeliveryNote");
        }
        /// <summary>
        /// Mirrors the delivery-note reference: only serie and number are kept, and a null invoice
        /// is passed through to AsOptional under RelatedInvoice.
        /// </summary>
        private static XOptional<RelatedInvoiceModel> ToRelatedInvoiceModel(this Invoice relatedInvoice)
        {
            return (relatedInvoice == null ? null : new RelatedInvoiceModel
            {
                Serie = relatedInvoice.SerialNumber.SerieName,
                Number = relatedInvoice.SerialNumber.Number
            }).AsOptional("RelatedInvoice");
        }
        /// <summary>
        /// Combines the buyer details stored on the document with the account code of the Customer
        /// record that has the buyer's id. If that record is missing or its account code is null,
        /// AccountCode is sent as an empty string marked found. A null buyer skips the lookup and
        /// hands null to AsOptional.
        /// </summary>
        public static XOptional<CustomerInDocumentModel> ToModel(this BuyerCustomer buyerCustomer)
        {
            var customer = buyerCustomer == null ? Maybe<Customer>.Empty : GetCustomer(buyerCustomer);

            return (buyerCustomer == null ? null : new CustomerInDocumentModel
            {
                Id = buyerCustomer.Id,
                FiscalName = buyerCustomer.FiscalName,
                Cif = buyerCustomer.Cif,
                Street = buyerCustomer.Address.Street,
                City = buyerCustomer.Address.City,
                Region = buyerCustomer.Address.Region,
                ZipCode = buyerCustomer.Address.ZipCode,
                ApplySurcharge = buyerCustomer.ApplySurcharge,
                CountryCode = buyerCustomer.CountryCode.AsFound("CountryCode"),
                AccountCode = customer.Convert(x => x.AccountCode ?? "").GetValueOr("").AsFound("AccountCode")
            }).AsOptional("Customer");
        }
        public static PosInDocumentModel ToModel(this PosBase pos)
        {
            return new PosInDocumentModel
            {
                Id = pos.Id,
                Name = pos.Name
            };
        }
        /// <summary>
        /// Always marked found under Workplace; there is no not-found path here.
        /// </summary>
        public static XOptional<WorkplaceInDocumentModel> ToModel(this Workplace workplace)
        {
            return new WorkplaceInDocumentModel
            {
                Id = workplace.Id,
                Name = workplace.Name
            }.AsFound("Workplace");
        }
        public static UserInDocumentModel ToModel(this User user)
        {
            return new UserInDocumentModel
            {
                Id = user.Id,
                Name = user.Name
            };
        }
        /// <summary>
        /// IsPrepayment is set by the caller, not read from the payment. Worked example: PaidAmount
        /// 50 with ChangeAmount 7.5 exports Amount 42.5 and PaidAmount 50.
        /// </summary>
        private static PaymentInDocumentModel ToModel(this DocumentPayment payment, bool isPrepayment)
        {
            return new PaymentInDocumentModel()
            {
                MethodId = payment.Method.Id,
                ChangeAmount = payment.ChangeAmount,
                Date = payment.Date,
                MethodName = payment.Method.Name,
                // Amoun = PaidAmmount - ChangeAmount
                Amount = payment.PaidAmount - payment.ChangeAmount,
                PaidAmount = payment.PaidAmount,
                PosId = payment.Pos.Id,
                TipAmount = payment.TipAmount,
                IsPrepayment = isPrepayment,
                ExtraInformation = payment.ExtraInformation.AsFound("ExtraInformation")
            };
        }
        /// <summary>
        /// Reads the amount through a MemoizedAmount wrapper before taking the overall totals and
        /// the per-tax breakdown. Only taxes listed in NonZeroTaxes become entries in Taxes, and
        /// the result is always marked found under Totals.
        /// </summary>
        public static XOptional<DocumentTotalsModel> ToModel(this AbstractAmount amount)
        {
            amount = new MemoizedAmount(amount);

            return new DocumentTotalsModel
            {
                GrossAmount = amount.Net,
                NetAmount = amount.Gross,
                SurchargeAmount = amount.Surcharge,
                VatAmount = amount.Tax,
                Taxes = amount.NonZeroTaxes.Select(tax => new DocumentTaxModel
                {
                    GrossAmount = tax.Net,
                    NetAmount = tax.Gross,
                    VatAmount = tax.Tax,
                    SurchargeAmount = tax.Surcharge,
                    SurchargeRate = tax.SurchargeRate,
                    VatRate = tax.VatRate,
                }).ToArray()
            }.AsFound("Totals");
        }
        /// <summary>
        /// Index is the line's position in the ticket's line list. ParentIndex is the position of
        /// its owner line, or null when the owner is not in that list. Example: lines [burger,
        /// extra cheese owned by burger] give the cheese Index 1 and ParentIndex 0, while the
        /// burger's ParentIndex is null. The Null preparation order and the Null applied offer give
        /// null ids with empty names or codes. The main product is mapped as a non-add-in and every
        /// add-in as an add-in.
        /// </summary>
        private static TicketLineModel ToModel(TicketLine line, Ticket ticket)
        {
            // The list is rebuilt on every call, so mapping a ticket builds it once per line.
            // IndexOf uses default equality, and a line missing from the list gets Index -1.
            var lines = ticket.Lines.ToList();

            return new TicketLineModel
            {
                GlobalId = line.GlobalId.ToString().AsFound("GlobalId"),
                Index = lines.IndexOf(line),
                Type = line.Type,
                CreationDate = line.CreationDate.AsFound("CreationDate"),
                PreparationOrderId = line.PreparationOrder != PreparationOrder.Null ? line.PreparationOrder.Id : default(int?),
                PreparationOrderName = (line.PreparationOrder == PreparationOrder.Null ? string.Empty : line.PreparationOrder.Name).AsFound("PreparationOrderName"),
                CashDiscount = line.CashDiscount,
                DiscountRate = line.DiscountRate,
                OfferId = line.AppliedOffer != AppliedOffer.Null ? line.AppliedOffer.Id : default(int?),
                OfferCode = line.AppliedOffer == AppliedOffer.Null ? string.Empty : line.AppliedOffer.Code,
                ParentIndex = lines.IndexOf(line.Owner) != -1 ? lines.IndexOf(line.Owner) : default(int?),
                Quantity = line.Quantity,
                UnitCostPrice = line.UnitCostPrice.AsFound("UnitCostPrice"),
                TotalCostPrice = line.TotalCostPrice.AsFound("TotalCostPrice"),
                TotalAmount = line.TotalAmount.AsFound("TotalAmount"),
                UnitPrice = line.UnitPrice,
                UserId = line.UserId,
                Main = ToModel(line.Product, false),
                Addins = line.Addins.Select(addin => ToModel(addin, true)).ToArray().AsFound("Addins"),
                RemovedIngredients = line.RemovedIngredients.Select(ToModel).ToArray().AsFound("RemovedIngredients"),
                Notes = string.IsNullOrEmpty(line.Notes) ? XOptionalNullable<string>.NotFound("Notes") : line.Notes.AsFound("Notes"),
                PriceListId = line.Product.PriceListId.AsFound("PriceListId")
            };
        }
        private static RemovedIngredientModel ToModel(RemovedIngredient ingredient)
        {
            return new RemovedIngredientModel
            {
                ProductId = ingredient.ProductId
            };
        }
        /// <summary>
        /// Mixes values stored on the sold line (name, sale format, prices, VAT, lot, size, colour)
        /// with catalogue values from the product behind its sale format. If that sale format no
        /// longer exists, the catalogue fields fall back to ProductId 0, an empty barcode, PLU and
        /// family name, and a null FamilyId. An id of 0 on the lot, size or colour means none and
        /// is reported as not found. Add-ins never carry a menu group.
        /// </summary>
        private static ProductInLineModel ToModel(SoldProduct soldProduct, bool isAddin)
        {
            // The product is found through the sale format id, not through a product id stored on
            // the line.
            var product = GetProduct(soldProduct);

            return new ProductInLineModel
            {
                ProductId = product.Convert(x => x.Id).GetValueOr(0),
                ProductName = soldProduct.ProductName,
                SaleFormatId = soldProduct.SaleFormatId,
                SaleFormatName = soldProduct.SaleFormatName,
                MainBarcode = product.Convert(x => x.MainBarcode).GetValueOr(""),
                SaleFormatRatio = soldProduct.SaleFormatRatio,
                PreparationTypeId = soldProduct.PreparationType != PreparationType.Null ? soldProduct.PreparationType.Id : default(int?),
                PreparationTypeName = (soldProduct.PreparationType == PreparationType.Null ? string.Empty : soldProduct.PreparationType.Name).AsFound("PreparationTypeName"),
                LotId = soldProduct.Lot.Id != 0 ? XOptionalNullable<int>.Found("LotId", soldProduct.Lot.Id) : XOptionalNullable<int>.NotFound("LotId"),
                LotNumber = soldProduct.Lot.Id != 0 ? XOptionalNullable<string>.Found("LotNumber", soldProduct.Lot.Number) : XOptionalNullable<string>.NotFound("LotNumber"),
                ProductPrice = soldProduct.Price,
                ProductCostPrice = soldProduct.CostPrice,
                VatId = soldProduct.VatId,
                VatRate = soldProduct.VatRate,
                SurchargeRate = soldProduct.SurchargeRate,
                PLU = product.Convert(x => x.PriceLookUpCode ?? "").GetValueOr("").AsFound("PLU"),
                MenuGroup = isAddin ? XOptionalNullable<string>.NotFound("MenuGroup") : soldProduct.GroupName.AsFound("MenuGroup"),
                FamilyId = product.Convert(x => x.Family != Family.Null ? (int?)x.Family.Id : default(int?)).GetValueOr(default(int?)).AsFound("FamilyId"),
                FamilyName = product.Convert(x => x.Family.Name).GetValueOr("").AsFound("FamilyName"),
                SizeId = soldProduct.Size.Id == 0 ? XOptionalNullable<int>.NotFound("SizeId") : soldProduct.Size.Id.AsFound("SizeId"), 
                ColorId = soldProduct.Color.Id == 0 ? XOptionalNullable<int>.NotFound("ColorId") : soldProduct.Color.Id.AsFound("ColorId")
            };
        }

        /// <summary>
        /// Same fields as ToDeliveryAddressModel, but already wrapped as found under
        /// DeliveryAddress.
        /// </summary>
        public static XOptional<DeliveryAddressModel> ToModel(this Address address)
        {
            return new DeliveryAddressModel
            {
                Street = address.Street,
                City = address.City,
                Region = address.Region,
                ZipCode = address.ZipCode
            }.AsFound("DeliveryAddress");
        }
        /// <summary>
        /// User and point of sale are passed in because a ticket inside an invoice item takes them
        /// from the invoice or delivery note. Passing true for ignoreRelatedSalesOrder skips the
        /// sales-order query. SuggestedTip is sent only in Suggested tip mode with a non-zero rate,
        /// and the rate is turned into a percentage: TipRate 0.1 gives Percentage 10. ServiceCharge
        /// is always sent, with amounts read from the ticket's service-charge amount. Every ticket
        /// payment is exported with IsPrepayment true, DocumentReference is always empty, and
        /// loyalty data appears only when LoyaltyInfo is set.
        /// </summary>
        public static TicketModel ToModel(this Ticket ticket, User user, PosBase pos, bool ignoreRelatedSalesOrder)
        {
            return new TicketModel
            {
                GlobalId = ticket.GlobalId.ToString().AsFound("GlobalId"),
                BusinessDay = ticket.BusinessDay,
                Date = ticket.FrozenDate,
                VatIncluded = ticket.TicketType == Common.Restaurant.TicketType.VatIncluded,
                Customer = ticket.Customer.ToModel(),
                User = user.ToModel(),
                Guests = ticket.TableCompanions.AsFound("Guests"),
                Pos = pos.ToModel(),
                SaleCenter = ticket.ToSaleCenterModel(),
                SuggestedTip = (ticket.TipSettingsMode == TipSettingsMode.Suggested && ticket.TipSettings.TipRate != 0) ? new TicketSuggestedTipModel
                {
                    VatId = ticket.TipSettings.TipVat.Id,
                    VatRate = ticket.TipSettings.TipVat.VatRate,
                    SurchargeRate = ticket.TipSettings.TipVat.SurchargeRate,
                    ApplyToVatIncluded = ticket.TipSettings.ApplyTo == Common.Restaurant.TicketType.VatIncluded,
                    Percentage = ticket.TipSettings.TipRate * 100,
                    IgnoreTicketDiscounts = ticket.TipSettings.IgnoreTicketDiscounts
                }.AsFound("SuggestedTip") : XOptionalNullable<TicketSuggestedTipModel>.NotFound("SuggestedTip"),
                ServiceCharge = new ServiceChargeModel
                {
                    VatId = ticket.AppliedServiceCharge.VatId,
                    VatRate = ticket.AppliedServiceCharge.VatRate,
                    SurchargeRate = ticket.AppliedServiceCharge.SurchargeRate,
                    ApplyToVatIncluded = ticket.AppliedServiceCharge.ApplyTo == Common.Restaurant.TicketType.VatIncluded,
                    Rate = ticket.AppliedServiceCharge.Rate,
                    IgnoreTicketDiscounts = ticket.AppliedServiceCharge.IgnoreTicketDiscounts,
                    GrossAmount = ticket.Amount.ServiceCharge.Net.AsFound("GrossAmount"),
                    NetAmount = ticket.Amount.ServiceCharge.Gross.AsFound("NetAmount"),
                    SurchargeAmount = ticket.Amount.ServiceCharge.Surcharge.AsFound("SurchargeAmount"),
                    VatAmount = ticket.Amount.ServiceCharge.Tax.AsFound("VatAmount"),
                }.AsFound("ServiceCharge"),
                Totals = ticket.Amount.ToModel(),
                DocumentReference = string.Empty,
                Discounts = new DiscountsInDocumentModel
                {
                    CashDiscount = ticket.CashDiscount,
                    DiscountRate = ticket.DiscountRate
                },
                RelatedSalesOrder = GetRelatedSalesOrder(ticket, ignoreRelatedSalesOrder),
                Offers = ticket.Offers.Select(x => new TicketOfferModel
                {
                    Id = x.Id
                }).ToArray().AsFound("Offers"),
                Payments = ticket.Payments.Select(x => x.ToModel(true)).ToArray(),
                Lines = ticket.Lines.Select(line => ToModel(line, ticket)).ToArray(),
                LoyaltyProgram = ticket.LoyaltyInfo != null 
                    ? new LoyaltyInfoModel { MemberId = ticket.LoyaltyInfo.MemberId, Rewards = ticket.LoyaltyInfo.Rewards.Select(ToModel).ToArray()}.AsFound("LoyaltyProgram")
                    : XOptionalNullable<LoyaltyInfoModel>.NotFound("LoyaltyProgram")
            };
        }
        /// <summary>
        /// Value is sent only for percentage and fixed-amount rewards, and Code only for
        /// offer and named-discount rewards. Any other reward type sends neither.
        /// </summary>
        private static RewardModel ToModel(Reward reward)
        {
            // Value Only exists in some RewardTypes
            var value = (reward.Type == RewardType.DiscountRate || reward.Type == RewardType.CashDiscount)
                ? XOptionalNullable<decimal>.Found("Value", reward.Value)
                : XOptionalNullable<decimal>.NotFound("Value");

            // Code Only exists in some RewardTypes
            var code = (reward.Type == RewardType.Offer || reward.Type == RewardType.NamedDiscount)
                ? XOptionalNullable<string>.Found("Code", reward.Code)
                : XOptionalNullable<string>.NotFound("Code");
            
            return new RewardModel
            {
                Id = reward.RewardId,
                Name = reward.Name,
                Type = reward.Type,
                Value = value,
                Code = code,
            };
        }
        /// <summary>
        /// Reads id, name and location name from the ticket's Location; delivery notes and sales
        /// orders call this on the ticket they wrap.
        /// </summary>
        public static SaleCenterInDocumentModel ToSaleCenterModel(this Ticket ticket)
        {
            return new SaleCenterInDocumentModel
            {
                Id = ticket.Location.SaleCenterId,
                Name = ticket.Location.SaleCenterName,
                Location = ticket.Location.SaleLocationName,
            };
        }

        # endregion

        # region Warehouse

        /// <summary>
        /// Id, name, unit, VAT and supplier reference come from the purchased product. Family data
        /// comes from the catalogue product with the same id and falls back to a null FamilyId and
        /// an empty FamilyName when no such product exists. An empty supplier reference and a zero
        /// size or colour id are reported as not found.
        /// </summary>
        public static PurchasedProductModel ToModel(this PurchasedProduct purchasedProduct)
        {
            var productBase = GetProduct(purchasedProduct);

            return new PurchasedProductModel
            {
                ProductId = purchasedProduct.Id,
                ProductName = purchasedProduct.Name,
                PurchaseUnitId = purchasedProduct.Unit.Id,
                PurchaseUnitName = purchasedProduct.Unit.Name,
                FamilyId = productBase.Convert(x => x.Family != Family.Null ? (int?)x.Family.Id : default(int?)).GetValueOr(default(int?)).AsFound("FamilyId"),
                FamilyName = productBase.Convert(x => x.Family.Name).GetValueOr("").AsFound("FamilyName"),
                ProductSupplierReference = string.IsNullOrEmpty(purchasedProduct.SupplierReference) ? XOptionalNullable<string>.NotFound("ProductSupplierReference") : purchasedProduct.SupplierReference.AsFound("ProductSupplierReference"),
                SurchargeRate = purchasedProduct.SurchargeRate,
                VatId = purchasedProduct.VatId,
                VatRate = purchasedProduct.VatRate,
                SizeId = purchasedProduct.Size.Id == 0 ? XOptionalNullable<int>.NotFound("SizeId") : XOptionalNullable<int>.Found("SizeId", purchasedProduct.Size.Id),
                ColorId = purchasedProduct.Color.Id == 0 ? XOptionalNullable<int>.NotFound("ColorId") : XOptionalNullable<int>.Found("ColorId", purchasedProduct.Color.Id)

            };
        }
        /// <summary>
        /// Copies the warehouse's address and fiscal identity directly; none of these fields is
        /// optional.
        /// </summary>
        public static WarehouseInDocumentModel ToModel(this Warehouse.Warehouse warehouse)
        {
            return new WarehouseInDocumentModel
            {
                Id = warehouse.Id,
                Name = warehouse.Name,
                Street = warehouse.Address.Street,
                City = warehouse.Address.City,
                Region = warehouse.Address.Region,
                ZipCode = warehouse.Address.ZipCode,
                Cif = warehouse.FiscalInfo.Cif,
                FiscalName = warehouse.FiscalInfo.FiscalName, 
            };
        }
        /// <summary>
        /// The account code is not part of SupplierDetails, so callers pass it in; a null code is
        /// sent as an empty string marked found.
        /// </summary>
        public static SupplierInDocumentModel ToModel(this SupplierDetails supplier, string accountCode = null)
        {
            return new SupplierInDocumentModel
            {
                Id = supplier.Id,
                FiscalName = supplier.FiscalName,
                Street = supplier.Address.Street,
                City = supplier.Address.City,
                Region = supplier.Address.Region,
                ZipCode = supplier.Address.ZipCode,
                Cif = supplier.Cif,
                ApplySurcharge = supplier.ApplySurcharge,
                AccountCode = (accountCode ?? "").AsFound("AccountCode")
            };
        }
        /// <summary>
        /// Needs two lookups from the caller: getSupplierById for the supplier's account code, and
        /// getPurchaseOrderByLineId for lines that came from a purchase order. Invoiced and
        /// Confirmed each test a single status value, so at most one of them is true. ProcessedDate
        /// is always marked found here, whereas the sales documents use AsOptional.
        /// </summary>
        public static IncomingDeliveryNoteModel ToModel(this IncomingDeliveryNote note, Func<int, Supplier> getSupplierById, Func<int, Warehouse.PurchaseOrder> getPurchaseOrderByLineId)
        {
            // The supplier is resolved from note.Supplier.Id before the model is built; only its
            // AccountCode is used, so the delegate is expected to return a supplier for that id.
            var supplier = getSupplierById(note.Supplier.Id);
            
            return new IncomingDeliveryNoteModel
            {
                Date = note.Date,
                Discounts = new DiscountsInDocumentModel
                {
                    CashDiscount = note.CashDiscount,
                    DiscountRate = note.DiscountRate
                }.AsFound("Discounts"),
                Invoiced = note.Status == IncomingDeliveryNoteStatus.Invoiced,
                Lines = note.Lines.Select(line => ToModel(note, line, getPurchaseOrderByLineId)).ToArray(),
                Notes = string.IsNullOrEmpty(note.Notes) ? XOptionalNullable<string>.NotFound("Notes") : note.Notes.AsFound("Notes"),
                Number = note.SerialNumber.Number,
                Serie = note.SerialNumber.SerieName,
                SupplierDocumentNumber = string.IsNullOrEmpty(note.SupplierDocumentNumber) ? XOptionalNullable<string>.NotFound("SupplierDocumentNumber") : note.SupplierDocumentNumber.AsFound("SupplierDocumentNumber"),
                Supplier = note.Supplier.ToModel(supplier.AccountCode),
                Warehouse = note.Warehouse.ToModel(),
                Totals = note.Amount.ToModel(),
                Confirmed = (note.Status == IncomingDeliveryNoteStatus.Confirmed).AsFound("Confirmed"),
                ProcessedDate = note.ProcessedDate.AsFound("ProcessedDate")
            };
        }
        /// <summary>
        /// Index comes from searching a fresh array of the note's lines and is -1 if the line is
        /// not among them. Quantity and Price are expressed in purchase units. A lot id of 0 means
        /// no lot and is reported as not found.
        /// </summary>
        private static IncomingDeliveryNoteLineModel ToModel(IncomingDeliveryNote note, IncomingDeliveryNoteLine line, Func<int, Warehouse.PurchaseOrder> getPurchaseOrderByLineId)
        {
            return new IncomingDeliveryNoteLineModel
            {
                CashDiscount = line.CashDiscount,
                DeliveredOrder = GetDeliveredOrder(line, getPurchaseOrderByLineId),
                DiscountRate = line.DiscountRate,
                Index = global::System.Array.IndexOf(note.Lines.ToArray(), line),
                Price = line.PricePerPurchaseUnit,
                Product = line.Product.ToModel(),
                Quantity = line.QuantityInPurchaseUnit,
                TotalAmount = line.TotalAmount.AsFound("TotalAmount"),
                Notes = string.IsNullOrEmpty(line.Notes) ? XOptionalNullable<string>.NotFound("Notes") : line.Notes.AsFound("Notes"),
                LotId = line.Lot.LotId != 0 ? XOptionalNullable<int>.Found("LotId", line.Lot.LotId) : XOptionalNullable<int>.NotFound("LotId"),
                LotNumber = line.Lot.LotId != 0 ? XOptionalNullable<string>.Found("LotNumber", line.Lot.LotNumber) : XOptionalNullable<string>.NotFound("LotNumber"),
            };
        }

        # endregion

        # region SalesOrders

        /// <summary>
        /// Finds, with an HQL query, the sales order whose Ticket is this ticket. SingleOrDefault
        /// returns null when there is none and throws if more than one order points at the ticket.
        /// </summary>
        private static SalesOrder GetRelatedSalesOrder(Ticket ticket)
        {
            const string queryHql = @"
				select r
				from SalesOrder r 
				where r.Ticket.Id = :id";

            var result = UnitOfWork.CurrentSession.CreateQuery(queryHql)
                                            .SetParameter("id", ticket.Id)
                                            .List<SalesOrder>();

            return result.SingleOrDefault();
        }
        /// <summary>
        /// Session.Get returns null when no sale format has the id. The result becomes a Maybe and
        /// is then narrowed to the format's product, so callers supply fallbacks for an empty
        /// value.
        /// </summary>
        private static Maybe<ProductBase> GetProduct(SoldProduct soldProduct)
        {
            return UnitOfWork.CurrentSession.Get<SaleFormat>(soldProduct.SaleFormatId).ToMaybe().Convert(x => x.Product);
        }

        /// <summary>
        /// Uses the purchased product's own id as the catalogue product id.
        /// </summary>
        private static Maybe<Catalogue.Product> GetProduct(PurchasedProduct purchasedProduct)
        {
            return UnitOfWork.CurrentSession.Get<Catalogue.Product>(purchasedProduct.Id).ToMaybe();
        }

        /// <summary>
        /// Loads the stored Customer with the buyer's id; callers use it only for the account code.
        /// </summary>
        private static Maybe<Customer> GetCustomer(BuyerCustomer customer)
        {
            return UnitOfWork.CurrentSession.Get<Customer>(customer.Id).ToMaybe();
        }

        /// <summary>
        /// When told to ignore the order, returns not found at once and skips the query. Otherwise
        /// it reduces the ticket's order to serie and number, handing null to AsOptional when there
        /// is none.
        /// </summary>
        private static XOptional<RelatedSalesOrderModel> GetRelatedSalesOrder(Ticket ticket, bool ignoreRelatedSalesOrder)
        {
            if(ignoreRelatedSalesOrder)
                return XOptionalNullable<RelatedSalesOrderModel>.NotFound("RelatedSalesOrder");

            var order = GetRelatedSalesOrder(ticket);
            
            return (order == null ? null : new RelatedSalesOrderModel
            {
                Serie = order.SerialNumber.SerieName,
                Number = order.SerialNumber.Number
            }).AsOptional("RelatedSalesOrder");
        }

        /// <summary>
        /// Finds which purchase order line this delivery line fulfils; a line without
        /// PurchaseOrderLineId returns null. Otherwise the delegate loads the order, and Single
        /// matches the line by id, throwing if the id is missing or appears twice. Example: order
        /// lines with ids 7, 9 and 12 and a PurchaseOrderLineId of 9 give LineIndex 1.
        /// </summary>
        private static XOptional<PurchaseOrderLineReferenceModel> GetDeliveredOrder(IncomingDeliveryNoteLine line, Func<int, Warehouse.PurchaseOrder> getPurchaseOrderByLineId)
        {
            if (!line.PurchaseOrderLineId.HasValue)
            {
                return null;
            }

            var purchaseOrder = getPurchaseOrderByLineId(line.PurchaseOrderLineId.Value);
            var orderLine = purchaseOrder.Lines.Single(x => x.Id == line.PurchaseOrderLineId.Value);
            
            return new PurchaseOrderLineReferenceModel
            {
                LineIndex = global::System.Array.IndexOf(purchaseOrder.Lines.ToArray(), orderLine),
                Serie = purchaseOrder.SerialNumber.SerieName,
                Number = purchaseOrder.SerialNumber.Number
            }.AsFound("DeliveredOrder");
        }

        /// <summary>
        /// The embedded ticket is mapped with ignoreRelatedSalesOrder true because the order linked
        /// to that ticket would be this same order. Type and ScheduledPreparation are always sent,
        /// and the customer document number is sent only when non-empty. Working out the status can
        /// throw, and that exception propagates out of this method.
        /// </summary>
        public static SalesOrderModel ToModel(this SalesOrder order)
        {
            return new SalesOrderModel
            {
                Serie = order.SerialNumber.SerieName,
                Number = order.SerialNumber.Number,
                Type = XOptionalNullable<SalesOrderType>.Found("Type", order.Type),
                User = order.User.ToModel(),
                Pos = order.Pos.ToModel(),
                Customer = order.Customer.ToModel().Value,
                SaleCenter = order.Ticket.ToSaleCenterModel(),
                Workplace = order.Pos.Workplace.ToModel(),
                DeliveryDate = order.DeliveryDate.AsFound("DeliveryDate"),
                DeliveryAddress = order.DeliveryAddress.ToModel(),
                Notes = order.Notes.AsOptional("Notes"),
                Status = GetStatus(order),
                AutoPrepare = XOptionalNullable<DocumentModelAutoPrepare>.NotFound("AutoPrepare"),
                Ticket = order.Ticket.ToModel(order.User, order.Pos, ignoreRelatedSalesOrder: true),
                ScheduledPreparation = XOptionalNullable<bool>.Found("ScheduledPreparation", order.ScheduledPreparation),
                AutoPrint = XOptionalNullable<DocumentModelAutoPrint>.NotFound("AutoPrint"),
                ProcessedDate = order.ProcessedDate.AsOptional("ProcessedDate"),
                CustomerDocumentNumber = string.IsNullOrEmpty(order.CustomerDocumentNumber) ? XOptionalNullable<string>.NotFound("CustomerDocumentNumber") : order.CustomerDocumentNumber.AsFound("CustomerDocumentNumber"),
                ProcessPayments = XOptionalNullable<bool>.NotFound("ProcessPayments")
            };
        }

        /// <summary>
        /// Checks run in a fixed order and the first hit wins: not frozen is Pending, an
        /// InvoiceItem row for the order's ticket is Invoiced, a delivery note linked to the order
        /// is Served, and a Cancellation row for the ticket is Cancelled. Example: a frozen order
        /// that was both served and invoiced reports Invoiced.
        /// </summary>
        private static string GetStatus(SalesOrder order)
        {
            if (!order.IsFrozen)
                return "Pending";

            // Invoice rows are matched on TicketId here, not on ItemId and ItemType as in the
            // delivery-note status.
            var hasInvoice = UnitOfWork.CurrentSession
                .CreateSQLQuery("select 1 from InvoiceItem where TicketId = :ticketId")
                .SetParameter("ticketId", order.Ticket.Id)
                .UniqueResult<int?>()
                .HasValue;

            if (hasInvoice)
                return "Invoiced";

            // SetMaxResults(1) keeps UniqueResult to one row when several delivery notes reference
            // the order.
            var hasServed = UnitOfWork.CurrentSession
                .CreateSQLQuery("select 1 from DeliveryNoteRelatedSalesOrders where SalesOrderId = :orderId")
                .SetParameter("orderId", order.Id)
                .SetMaxResults(1)
                .UniqueResult<int?>()
                .HasValue;

            if (hasServed)
                return "Served";

            var hasCanceled = UnitOfWork.CurrentSession
                .CreateSQLQuery("select 1 from Cancellation where TicketId = :ticketId")
                .SetParameter("ticketId", order.Ticket.Id)
                .UniqueResult<int?>()
                .HasValue;

            if (hasCanceled)
                return "Cancelled";

            // Reached only for a frozen order with no invoice, no linked delivery note and no
            // cancellation; the localized message receives the order's serial number.
            throw new ArgumentException(Localize.Text(Res.Msg.MSG_SALES_ORDER_INVALID_STATUS_TO_EXPORT, order.SerialNumber));
        }

        # endregion
    }
}
