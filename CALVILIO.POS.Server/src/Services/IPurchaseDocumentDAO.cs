/*
 * Purchase document details by id: invoice details, incoming delivery note details, and the
 * product purchases within invoices or delivery notes. Every method takes a params int array, so
 * callers may pass zero, one or many ids.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface IPurchaseDocumentDAO
    {
        IEnumerable<PurchaseInvoiceDetailsDTO> GetInvoiceDetails(params Int32[] purchaseInvoiceIds);
        IEnumerable<IncomingDeliveryNoteDetailsDTO> GetDeliveryNoteDetails(params Int32[] noteIds);

        IEnumerable<ProductPurchaseDetailsDTO> GetProductPurchasesByInvoiceIds(params Int32[] purchaseInvoiceIds);
        IEnumerable<ProductPurchaseDetailsDTO> GetProductPurchasesByDeliveryNoteIds(params Int32[] deliveryNoteIds);
    }
}
