/*
 * An incoming delivery note: a purchase document that brings product lines from a supplier into a
 * warehouse, with note-level discounts, a tax adjustment and a processed date. Status is derived,
 * not stored: a linked purchase invoice means Invoiced, and otherwise the confirmed flag chooses
 * between Draft and Confirmed. Confirm, UndoConfirm, adding or clearing lines and Deleted raise
 * domain events that other code reacts to. The invoice link changes only through the internal
 * InvoicedIn and RemoveInvoice, each of which requires the invoice's delivery-note list to be
 * updated first. The amount is recomputed from the lines on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{
  /// <summary>
  ///   Un albarán de entrada contiene líneas con productos y que cumple una serie de propiedades
  /// </summary>
  public class IncomingDeliveryNote : POS.Common.Entity<IncomingDeliveryNote>, IMovementOrigin, ICanHaveAttachment,
    IProcessableDocument
  {
    #region Fields

    private DateTime date;
    private SupplierDetails supplier;
    private string supplierDocumentNumber;
    private readonly IList<IncomingDeliveryNoteLine> lines;
    private decimal cashDiscount;
    private decimal discountRate;
    private string notes;
    private Warehouse warehouse;
    private PurchaseInvoice invoice;
    private readonly SerialNumber serialNumber;
    private readonly TaxAdjustment taxAdjustment;
    private bool confirmed;
    private DateTime? processedDate;

    #endregion

    #region Constructor

    /// <summary>
    /// The parameterless form leaves serial number, warehouse and notes null; the Warehouse getter
    /// covers the null warehouse by returning Warehouse.Null.
    /// </summary>
    public IncomingDeliveryNote()
    {
      lines = new List<IncomingDeliveryNoteLine>();
      // Assigning through the Date setter drops the time of day.
      Date = SystemTime.Now();
      Supplier = SupplierDetails.Null;
      taxAdjustment = new TaxAdjustment(5);
      warehouse = null;
      invoice = null;
      processedDate = null;
      serialNumber = null;
      supplierDocumentNumber = "";
      confirmed = false;
    }

    /// <summary>
    /// Chaining to this() creates the line list and the tax adjustment before the null checks run.
    /// </summary>
    public IncomingDeliveryNote(SerialNumber serialNumber, DateTime date, SupplierDetails supplier,
      Warehouse warehouse, string supplierDocumentNumber) : this()
    {
      Check.Require(serialNumber != null, "El número de serie no puede ser null");
      Check.Require(supplier != null, "El proveedor no puede ser null");
      Check.Require(warehouse != null, "El almacén no puede ser null");
      Check.Require(supplierDocumentNumber != null, "El número del documento no puede ser null");
      Date = date;
      this.supplier = supplier;
      this.supplierDocumentNumber = supplierDocumentNumber;
      this.warehouse = warehouse;
      notes = "";
      this.serialNumber = serialNumber;
      confirmed = false;
    }

    #endregion

    #region Properties

    public string SupplierDocumentNumber
    {
      get => supplierDocumentNumber;
      set
      {
        Check.Require(value != null, "El número del documento no puede ser null");
        supplierDocumentNumber = value;
      }
    }

    public string Notes
    {
      get => notes;
      set => notes = value;
    }

    public PurchaseInvoice Invoice => invoice;

    public SupplierDetails Supplier
    {
      get => supplier;
      set
      {
        Check.Require(value != null, "El proveedor no puede ser null");
        supplier = value;
      }
    }

    public Warehouse Warehouse
    {
      // The null-object fallback means readers never receive null, even for a note built with the
      // parameterless constructor.
      get => warehouse ?? Warehouse.Null;
      set
      {
        Check.Require(value != null, "El almacén no puede ser null");
        warehouse = value;
      }
    }

    public SerialNumber SerialNumber => serialNumber;

    public TaxAdjustment TaxAdjustment => taxAdjustment;

    public IncomingDeliveryNoteStatus Status
    {
      get
      {
        // The invoice is checked first, so an invoiced note reports Invoiced whatever the
        // confirmed flag holds.
        if (invoice != null)
          return IncomingDeliveryNoteStatus.Invoiced;

        if (!confirmed)
          return IncomingDeliveryNoteStatus.Draft;

        return IncomingDeliveryNoteStatus.Confirmed;
      }
    }

    public DateTime? ProcessedDate => processedDate;

    #endregion

    #region Behaviour

    /// <summary>
    ///   Marca el albarán como procesado
    /// </summary>
    public void Process(DateTime processedDate)
    {
      // Keeps the first processed date; later calls do nothing until UndoProcess clears it.
      if (!this.processedDate.HasValue)
      {
        this.processedDate = processedDate;
      }
    }

    /// <summary>
    ///   Deshace el procesado
    /// </summary>
    public void UndoProcess()
    {
      processedDate = null;
    }

    public void Confirm()
    {
      // Only a Draft note can be confirmed; an invoiced note reports Invoiced and fails this
      // check.
      Check.Require(Status == IncomingDeliveryNoteStatus.Draft, "Para pasar al estado Confirmed debe estar en estado Draft");
      confirmed = true;
      DomainEvents.Raise(new IncomingDeliveryNoteConfirmedEvent(this));
    }

    public void UndoConfirm()
    {
      // Only Confirmed can go back to Draft, so once a note is invoiced it cannot be unconfirmed.
      Check.Require(Status == IncomingDeliveryNoteStatus.Confirmed, "Para pasar al estado Draft debe estar en Confirmed");
      confirmed = false;
      DomainEvents.Raise(new IncomingDeliveryNoteConfirmedUndoneEvent(this));
    }

    public void SetTaxAdjustment(TaxDelta[] deltas)
    {
      // Keeps only the deltas whose VAT id appears among the current lines' products. For example,
      // lines with VAT ids 1 and 2 and deltas for 1 and 3 keep only the delta for 1; with no
      // lines, every delta is dropped.
      IEnumerable<int> currentVatIds = lines.Select(x => x.Product.VatId).Distinct();
      taxAdjustment.Set(deltas.Where(x => currentVatIds.Contains(x.VatId)));
    }

    /// <summary>
    ///   Marca el albarán como facturado, es decir, particpa en una factura
    /// </summary>
    internal void InvoicedIn(PurchaseInvoice invoice)
    {
      // The invoice must already list this note, so the invoice adds the note to itself first and
      // then calls this method.
      Check.Require(invoice.DeliveryNotes.Contains(this),
        "La factura debe contener el albarán. Hay que asignar las albaranes primero a la factura y ella se encargará de marcarlos como facturados por ella");
      // Calling again with the same invoice is allowed; moving to a different invoice requires
      // RemoveInvoice first.
      Check.Require(this.invoice == null || Equals(invoice, this.invoice),
        "No se puede cambiar un albarán de una factura a otra sin borrar primero la factura original");

      this.invoice = invoice;
    }

    internal void RemoveInvoice()
    {
      Check.Require(invoice != null, "No se puede desfacturar un albarán que no estaba facturado");
      // This is the reverse order from InvoicedIn: the invoice must drop the note from its list
      // before calling here.
      Check.Require(invoice.DeliveryNotes.All(x => !Equals(x, this)),
        "El albarán debería haberse eliminado de la factura. Hay que desasignar primero los albaranes de la factura");
      invoice = null;
    }

    public void Deleted()
    {
      // An invoiced note cannot be deleted; the deleted event is raised only after this check
      // passes.
      Check.Require(invoice == null, "No se puede eliminar un albarán facturado");
      DomainEvents.Raise(new IncomingDeliveryNoteDeletedEvent(this));
    }


    public void AddLine(PurchasedProduct product, decimal quantityInPurchaseUnit, decimal pricePerUnit,
      bool hasPurchaseConditionApplied = false, int? purchaseOrderLineId = null, PurchasedLot lot = null)
    {
      // Delegates to the full overload with zero cash discount, zero discount rate and empty
      // notes.
      AddLine(product, quantityInPurchaseUnit, pricePerUnit,
        0m, 0m, hasPurchaseConditionApplied, purchaseOrderLineId, "", lot);
    }

    public void AddLine(PurchasedProduct product, decimal quantityInPurchaseUnit, decimal pricePerUnit,
      decimal cashDiscount, decimal discountRate,
      bool hasPurchaseConditionApplied = false, int? purchaseOrderLineId = null, string notes = "", PurchasedLot lot = null)
    {
      // The line's setters round and validate; a discount rate outside 0 to 1 throws
      // DomainException here, so nothing is added and no event is raised.
      var line = new IncomingDeliveryNoteLine(product, quantityInPurchaseUnit, pricePerUnit,
        hasPurchaseConditionApplied)
      {
        CashDiscount = cashDiscount,
        DiscountRate = discountRate,
        PurchaseOrderLineId = purchaseOrderLineId,
        Notes = notes,
        Lot = lot
      };
      lines.Add(line);
      DomainEvents.Raise(new IncomingDeliveryNoteLineAddedEvent(this, line));
    }

    public void ClearLines()
    {
      // Takes a snapshot before clearing so the event still carries the lines that were removed.
      IncomingDeliveryNoteLine[] lines = this.lines.ToArray();
      this.lines.Clear();
      DomainEvents.Raise(new IncomingDeliveryNoteLinesClearedEvent(this, lines));
    }

    #endregion

    #region Properties calculadas

    public IEnumerable<IncomingDeliveryNoteLine> Lines => lines.AsEnumerable();

    public DateTime Date
    {
      get => date;
      // Stores only the date part, so 14:30 on a given day is kept as midnight of that day.
      set => date = value.Date;
    }

    public decimal DiscountRate
    {
      get => discountRate;
      set
      {
        // The rate is a fraction: 0.1 means 10%, while 1.5 or -0.1 is rejected.
        if (value > 1 || value < 0)
          throw new DomainException(Localize.Text(Res.Msg.MSG_DISCOUNT_RATE_MUST_BE_IN_RANGE));
        discountRate = value;
      }
    }

    public decimal CashDiscount
    {
      get => cashDiscount;
      set => cashDiscount = value;
    }

    /// <summary>
    /// Reads from whatever supplier is currently set, so changing Supplier changes this value.
    /// </summary>
    public bool ApplySurcharge => supplier.ApplySurcharge;

    /// <summary>
    /// Worked out again from the lines and the note discounts on every read.
    /// </summary>
    public AbstractAmount Amount => new DynamicIncomingDeliveryNoteAmount(this);

    #endregion

    #region IMovementOrigin members

    /// <summary>
    /// Explicit interface implementation: the movement's source id is the note's own entity id.
    /// </summary>
    int IMovementOrigin.GetSourceId()
    {
      return Id;
    }

    public MovementType GetMovementType()
    {
      // Every incoming delivery note produces Purchase movements.
      return MovementType.Purchase;
    }

    #endregion

    public override string ToString()
    {
      // For example, id 12 with supplier document "A-5" gives "Albarán de Entrada/12: A-5".
      return string.Format("Albarán de Entrada/{0}: {1}", Id, SupplierDocumentNumber);
    }
  }
}
