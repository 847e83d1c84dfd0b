/*
 * Represents an order placed with a supplier for one warehouse, made up of lines that track
 * ordered and delivered quantities. Status is derived on every read from the confirmed flag and
 * the lines' deliveries. Confirm and UndoConfirm switch between draft and confirmed. Deliver
 * records quantities once the order is no longer a draft. DiscardPendingQuantities closes a
 * partial delivery by trimming the order to what was delivered. Amount is computed lazily through
 * a tax table. State changes raise domain events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchaseOrder : Entity<PurchaseOrder>, ICanHaveAttachment, IProcessableDocument
    {
        #region Fields

        private DateTime orderDate;
        private DateTime? deliveryDate;
    	private SupplierDetails supplier;
    	private string supplierDocumentNumber;
    	private readonly IList<PurchaseOrderLine> lines;
        private decimal cashDiscount;
        private decimal discountRate;
        private string notes;
        private Warehouse warehouse;
        private bool confirmed;
        private DateTime? processedDate;
        private readonly SerialNumber serialNumber;
        private readonly TaxAdjustment taxAdjustment;
        #endregion

        #region Building

        public PurchaseOrder()
        {
            lines = new List<PurchaseOrderLine>();
            // This goes through the property setter, so only the day part of the current time is
            // kept.
            OrderDate = SystemTime.Now.Invoke();
            Supplier = SupplierDetails.Null;
            warehouse = null;
            supplierDocumentNumber = "";
            confirmed = false;
            serialNumber = null;
            processedDate = null;
            notes = "";
            taxAdjustment = new TaxAdjustment(5);
        }

        public PurchaseOrder(SerialNumber serialNumber, DateTime orderDate, SupplierDetails supplier, Warehouse warehouse, 
                             string supplierDocumentNumber) : this()
    	{
    	    Check.Require(supplier != null, "El proveedor no puede ser null");
            Check.Require(warehouse != null, "El almacén no puede ser null");
            Check.Require(supplierDocumentNumber != null, "El número del documento no puede ser null");
            Check.Require(serialNumber != null, "El número de serie debe ser != null");
            // This also goes through the setter, which truncates the time.
            OrderDate = orderDate;
    	    this.supplier = supplier;
    	    this.supplierDocumentNumber = supplierDocumentNumber;
    	    this.warehouse = warehouse;
            this.serialNumber = serialNumber;
    	}

    	#endregion

        #region Properties

        public TaxAdjustment TaxAdjustment
        {
            get
            {
                return taxAdjustment;
            }
        }

        public void SetTaxAdjustment(TaxDelta[] deltas)
        {
            // Only deltas whose VAT id appears on a current line are kept, the same filtering
            // PurchaseInvoice applies to its delivery-note lines.
            var currentVatIds = lines.Select(x => x.Product.VatId).Distinct();
            this.taxAdjustment.Set(deltas.Where(x => currentVatIds.Contains(x.VatId)));
        }

        public SerialNumber SerialNumber
        {
            get { return serialNumber; }
        }

        public string SupplierDocumentNumber
    	{
    		get { return supplierDocumentNumber; }
            set 
            {
                Check.Require(value != null, "El número del documento no puede ser null");
            	supplierDocumentNumber = value;
            }
    	}

        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public SupplierDetails Supplier
    	{
    		get { return supplier; }
    		set 
            {
                Check.Require(value != null, "El proveedor no puede ser null");
            	supplier = value;
            }
    	}

        public Warehouse Warehouse
        {
            // With the parameterless constructor no warehouse is set, and callers receive
            // Warehouse.Null instead of null.
            get { return warehouse ?? Warehouse.Null; }
            set { Check.Require(value != null, "El almacén no puede ser null"); warehouse = value; }
        }
        
        public DateTime? ProcessedDate
        {
            get { return processedDate; }
        }

        #endregion

        #region Methods

        public void Process(DateTime processedDate)
        {
            // Only the first call records a date, until UndoProcess clears it.
            if (!this.processedDate.HasValue) this.processedDate = processedDate;
        }

        public void UndoProcess()
        {
            processedDate = null;
        }

        public void AddLine(PurchasedProduct product, decimal quantityInPurchaseUnit, 
                            decimal pricePerUnit, bool hasPurchaseConditionApplied = false)
        {
            // This chains to the next overload with zero cash discount and zero discount rate.
            AddLine(product, quantityInPurchaseUnit, pricePerUnit, 0, 0, hasPurchaseConditionApplied);
        }

        public void AddLine(PurchasedProduct product, decimal quantityInPurchaseUnit, 
                            decimal pricePerUnit, decimal cashDiscount, decimal discountRate, bool hasPurchaseConditionApplied = false, string notes = "")
        {
            // This chains to the full overload with zero delivered quantity and the given notes.
            AddLine(product, quantityInPurchaseUnit, 0,
                pricePerUnit, cashDiscount, discountRate, hasPurchaseConditionApplied, notes);
        }

        public void AddLine(PurchasedProduct product, decimal quantityInPurchaseUnit, decimal deliveredQuantityInPurchaseUnit,
                            decimal pricePerUnit, decimal cashDiscount, decimal discountRate, bool hasPurchaseConditionApplied, string notes)
        {
            var l = new PurchaseOrderLine(product, quantityInPurchaseUnit, 
                                          pricePerUnit, hasPurchaseConditionApplied)
                        {
                            CashDiscount = cashDiscount, DiscountRate = discountRate, Notes = notes
                        };
            // The delivered quantity is passed to the line's Deliver; the shorter overloads pass
            // zero.
            l.Deliver(deliveredQuantityInPurchaseUnit);
            lines.Add(l);
        }

        public IEnumerable<PurchaseOrderLine> Lines
        {
            // This is the underlying list typed as IEnumerable, not a copy.
            get { return lines.AsEnumerable(); }
        }

        public DateTime OrderDate
        {
            get { return orderDate; }
            set { orderDate = value.Date; }
        }

        public DateTime? DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                // Only dates are compared, and a null value clears the delivery date. Example:
                // with order date 5 May, a delivery on 4 May is rejected and one on 5 May is
                // accepted.
                Check.Require(!value.HasValue || value.Value.Date >= OrderDate.Date, "La fecha de entraga no puede ser anterior a la de pedido");
                deliveryDate = value;
                if (deliveryDate.HasValue) deliveryDate = deliveryDate.Value.Date;
            }
        }

        public PurchaseOrderStatus Status
        {
            get
            {
                if (!confirmed) return PurchaseOrderStatus.Draft; // Boceto

                // The checks run in order. A confirmed order with no lines is reported as
                // Confirmed, because All is true on an empty list.
                if (lines.All(x => x.DeliveredQuantityInPurchaseUnit == 0)) return PurchaseOrderStatus.Confirmed;

                // Absolute values let return lines with negative quantities count as delivered.
                // Example: ordered 10 and 5, delivered 10 and 0 gives PartialDelivery, while
                // ordered -4 and delivered -4 counts as fully delivered.
                if (lines.All(x => Math.Abs(x.DeliveredQuantityInPurchaseUnit) >= Math.Abs(x.OrderedQuantityInPurchaseUnit))) return PurchaseOrderStatus.Delivered;

                return PurchaseOrderStatus.PartialDelivery;
            }
        }
        
        public decimal DiscountRate
        {
            get { return discountRate; }
            set 
            {
                // The rate must lie between 0 and 1 inclusive, for example 0.15; anything outside
                // that range throws a DomainException.
                if (value > 1 || value < 0)
                    throw new DomainException(Localize.Text(Res.Msg.MSG_DISCOUNT_RATE_MUST_BE_IN_RANGE));
                discountRate = value;
            }
        }

        public decimal CashDiscount
        {
            get { return cashDiscount; }
            set { cashDiscount = value; }
        }

        public bool ApplySurcharge
        {
            get
            {
                return supplier.ApplySurcharge;
            }
        }
        
    	public void Deliver(int purchaseOrderLineId, decimal quantity)
        {
            Check.Require(quantity != 0, "Para servir una cantidad debe ser != 0");
            // Deliveries are allowed in any status except Draft, including Delivered.
            Check.Require(Status != PurchaseOrderStatus.Draft, "Para servir cantidades en un pedido el estado debe ser distinto de Draft");
            Check.Require(lines.Any(x => x.Id == purchaseOrderLineId), "La línea de pedido de compra debe existir.");

            // The Any check above runs first, so the missing-line case fails there; Single still
            // throws if two lines share the same Id.
            Lines.Single(x => x.Id == purchaseOrderLineId).Deliver(quantity);
        }

        public void Confirm()
        {
            // Confirmation is only allowed from Draft.
            Check.Require(Status == PurchaseOrderStatus.Draft, "Para pasar al estado Confirmed el estado debe ser Draft");
            confirmed = true;
            DomainEvents.Raise(new PurchaseOrderConfirmedEvent(this));
        }

        public void UndoConfirm()
        {
            // UndoConfirm only works while nothing has been delivered, since any delivery moves
            // Status away from Confirmed.
            Check.Require(Status == PurchaseOrderStatus.Confirmed, "Para pasar al estado Pending el estado debe ser Confirmed");
            confirmed = false;
            DomainEvents.Raise(new PurchaseOrderConfirmUndoneEvent(this));
        }

        public void DiscardPendingQuantities()
        {
            // Trimming is only allowed while the order is in PartialDelivery.
            Check.Require(Status == PurchaseOrderStatus.PartialDelivery, "Para descartar cantidades pendientes el estado debe ser PartialDelivery");
            // ToArray snapshots the lines first, because Remove changes the same list that Lines
            // enumerates.
            var toBeDeletedLines = Lines.Where(x => x.DeliveredQuantityInPurchaseUnit == 0).ToArray();
            toBeDeletedLines.Each(Remove);
            // Each remaining line's ordered quantity is set to its delivered quantity, so Status
            // becomes Delivered. Example: ordered 10 with 6 delivered becomes ordered 6.
            Lines.Each(x => x.OrderedQuantityInPurchaseUnit = x.DeliveredQuantityInPurchaseUnit);

            // PartialDelivery guarantees at least one line with a non-zero delivery, so at least
            // one line survives the removal.
            Check.Ensure(lines.Any(), "Al menos el pedido debería haber tenido una línea servida parcialmente");
            DomainEvents.Raise(new PurchaseOrderPendingQuantitiesIgnoredEvent(this));
        }
        
       	public void Remove(PurchaseOrderLine line)
    	{
            lines.Remove(line);
    	}

        public void Updated()
        {
            DomainEvents.Raise(new PurchaseOrderUpdatedEvent(this));            
        }

        /// <summary>
        /// Computed from the ordered quantities, as an incoming delivery note's amount is from its lines.
        /// </summary>
        public AbstractAmount Amount => new DynamicAmount(() =>
        {
            var taxTable = new CALVILIO.POS.Common.Accounting.TaxTable(false, ApplySurcharge);
            foreach (var line in Lines)
                taxTable.Accumulate(line.Product.VatId, line.Product.VatRate, line.Product.SurchargeRate, line.PricePerPurchaseUnit, line.OrderedQuantityInPurchaseUnit, line.DiscountRate, line.CashDiscountRate);
            // The order-level discount rate and cash discount are applied after all lines are
            // accumulated. The cash discount amount is first turned into a rate, given the
            // discount rate, by the table itself.
            taxTable.ApplyDiscounts(DiscountRate, taxTable.GetCashDiscountRateIfWereApplied(DiscountRate, CashDiscount));
            return taxTable;
        });

        public override string ToString()
        {
            return String.Format("Pedido a Proveedor/{0}: {1}", Id, SupplierDocumentNumber);
        }

        #endregion
    }
}
