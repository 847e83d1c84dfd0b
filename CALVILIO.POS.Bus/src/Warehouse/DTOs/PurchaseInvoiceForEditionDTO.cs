/*
 * Holds a purchase invoice for editing: the chosen supplier, its delivery notes, payments, status,
 * serial number and tax deltas, plus lookup lists of suppliers and payment methods. The
 * constructor gives empty arrays, new nested objects, MinValue dates and zero Id, so no reference
 * property starts null.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseInvoiceForEditionDTO:IWithIdentity
{
    public PurchaseInvoiceForEditionDTO()
    {
        this.Id=0;
        this.Date = DateTime.MinValue;
        this.ReceptionDate = DateTime.MinValue;
        this.Supplier = new SupplierDetailsDTO();
        this.SupplierDocumentNumber = string.Empty;
        this.DeliveryNotes = new IncomingDeliveryNoteInListDTO[] { };
        this.Payments = new PurchaseInvoicePaymentDTO[] { };
        this.ExistingSuppliers = new SupplierDetailsDTO[] { };
        this.ExistingPaymentMethods = new PaymentMethodInListDTO[] { };
        // A new invoice starts Unpaid, and this class does not derive Status from Payments.
        this.Status = PurchaseInvoiceStatus.Unpaid;
        this.SerialNumber = new SerialNumberDTO();
        this.TaxDeltas = new TaxDeltaDTO[] { };
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public SupplierDetailsDTO Supplier { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public IncomingDeliveryNoteInListDTO[] DeliveryNotes { get; set; }
    public PurchaseInvoicePaymentDTO[] Payments { get; set; }
    public SupplierDetailsDTO[] ExistingSuppliers { get; set; }
    public PaymentMethodInListDTO[] ExistingPaymentMethods { get; set; }
    public PurchaseInvoiceStatus Status { get; set; }
    public SerialNumberDTO SerialNumber { get; set; }
    public TaxDeltaDTO[] TaxDeltas { get; set; }
    public DateTime ReceptionDate { get; set; }
}
