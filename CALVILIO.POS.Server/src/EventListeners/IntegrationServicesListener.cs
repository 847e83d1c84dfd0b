/*
 * Handles domain events for sales orders, delivery notes, invoices, close-outs, cash transactions
 * and purchasing documents by saving each affected entity into UnitOfWork.CurrentSession and then
 * passing it to IXmlIntegrationService.ExportToFile. Most handlers run the same sequence: persist,
 * call UndoProcess on the entity when the event profile is not DomainEventProfile.Default, then
 * export. Some handlers first export related documents they reach through the event or the
 * repositories: the delivery notes and sales orders behind an invoice, the purchase orders behind
 * an incoming delivery note, and the delivery notes of a purchase invoice. The only state the
 * handlers share is the injected service and repositories, plus the ambient session that every
 * save goes through.
 */
using Castle.Core;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.EventListeners {
  /// <summary>
  /// One class implements every listener interface, so each event type is received by its own
  /// Notify overload.
  /// </summary>
  public class IntegrationServicesListener :
      IDomainEventListener<InvoiceCreatedEvent>,
      IDomainEventListener<InvoicePaymentChangedEvent>,
      IDomainEventListener<DayClosedEvent>,
      IDomainEventListener<SystemDayClosedEvent>,
      IDomainEventListener<CashTransactionRegisteredEvent>,
      IDomainEventListener<DeliveryNoteCreatedEvent>,
      IDomainEventListener<DeliveryNoteCancelledEvent>,
      IDomainEventListener<DeliveryNotePaymentAddedEvent>,
      IDomainEventListener<SalesOrderCreatedEvent>,
      IDomainEventListener<SalesOrderPaymentAddedEvent>,
      IDomainEventListener<SalesOrderCancelledEvent>,
      IDomainEventListener<SalesOrdersDeliveredEvent>,
      IDomainEventListener<HubSalesOrderCancelledEvent>,
      IDomainEventListener<HubSalesOrderCreatedEvent>,
      IDomainEventListener<HubSalesOrderCustomerDataUpdatedEvent>,
      IDomainEventListener<HubDeliveryNoteCreatedEvent>,
      IDomainEventListener<HubDeliveryNoteCustomerDataUpdatedEvent>,
      IDomainEventListener<HubTicketPaymentRegisteredEvent>,
      IDomainEventListener<HubSystemCloseOutChangedEvent>,
      IDomainEventListener<HubCashTransactionRegisteredEvent>,
      IDomainEventListener<HubPosCloseOutRegisteredEvent>,
      IDomainEventListener<HubInvoicePaymentChangedEvent>,
      IDomainEventListener<HubInvoiceCreatedEvent>,
      IDomainEventListener<HubInvoiceCustomerDataUpdatedEvent>,
      IDomainEventListener<HubInvoiceTipsUpdatedEvent>,
      IDomainEventListener<PurchaseOrderUpdatedEvent>,
      IDomainEventListener<PurchaseOrderConfirmedEvent>,
      IDomainEventListener<PurchaseOrderConfirmUndoneEvent>,
      IDomainEventListener<IncomingDeliveryNoteConfirmedEvent>,
      IDomainEventListener<PurchaseInvoiceUpdatedEvent>,
      IDomainEventListener<PurchaseInvoiceAccountedEvent>,
      IDomainEventListener<PurchaseInvoiceAccountUndoneEvent>,
      IDomainEventListener<PurchaseOrderPendingQuantitiesIgnoredEvent>,
      IDomainEventListener<InvoiceCustomerDataUpdatedEvent>,
      IDomainEventListener<DeliveryNoteCustomerDataUpdatedEvent>,
      IDomainEventListener<DeliveryNoteCustomerChangedEvent>,
      IDomainEventListener<SalesOrderDeliveryAddressChangedEvent>,
      IDomainEventListener<SalesOrderCustomerChangedEvent>,
      IDomainEventListener<InvoiceTipAddedEvent>,
      IDomainEventListener<HubDeliveryNoteCustomerChangedEvent>,
      IDomainEventListener<HubSalesOrderCustomerChangedEvent> {
    // Receives every exported document; each handler calls ExportToFile on it one or more times.
    private readonly IXmlIntegrationService service;
    // Looks up sales orders by ticket id, for invoice creation and hub ticket payments.
    private readonly ISalesOrderRepository salesOrderRepository;
    // Used only as the fallback lookup when a paid hub ticket has no sales order.
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    // Maps a purchase order line id back to its purchase order when an incoming delivery note is
    // confirmed.
    private readonly IPurchaseOrderRepository purchaseOrderRepository;

    // Stores the injected dependencies without checking them, so a null argument fails only when a
    // handler first uses it.
    public IntegrationServicesListener(IXmlIntegrationService service, ISalesOrderRepository salesOrderRepository,
        IDeliveryNoteRepository deliveryNoteRepository, IPurchaseOrderRepository purchaseOrderRepository) {
        this.service = service;
        this.salesOrderRepository = salesOrderRepository;
        this.deliveryNoteRepository = deliveryNoteRepository;
        this.purchaseOrderRepository = purchaseOrderRepository;
    }
    
    // Exports the related documents before the invoice itself: its delivery notes (only when the
    // invoice content type is DeliveryNotes), then the sales orders found for its ticket ids, and
    // finally the invoice. UndoProcess is applied to the invoice only, after the related documents
    // have gone out.
    public void Notify(InvoiceCreatedEvent args) {
      EnsureDataIsPersisted(args.Invoice);
      if(args.Invoice.ContentType == InvoiceContentType.DeliveryNotes) {
        // Cast throws InvalidCastException if any item in a DeliveryNotes invoice is not a
        // DeliveryNote, which stops the handler before anything else is exported.
        args.Invoice.Items.Cast<DeliveryNote>().ToList().ForEach(service.ExportToFile);
      }
      // Tickets without a sales order come back as null and are filtered out. For example, an
      // invoice with tickets 5 and 9 where only 9 has an order exports one sales order.
      args.Invoice.GetTicketIds().Select(id=> salesOrderRepository.GetByTicketId(id)).Where(x=> x != null).ToList().ForEach(service.ExportToFile);
      if(args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile( args.Invoice );
    }

    public void Notify(InvoicePaymentChangedEvent args) {
      EnsureDataIsPersisted(args.Invoice);
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }

    // No profile check here; the close-out is saved and exported as it stands.
    public void Notify(DayClosedEvent args) {
      EnsureDataIsPersisted(args.CloseOut);
      // Export runs through Apply on the close-out, the same call the Maybe overload of
      // EnsureDataIsPersisted uses to act on a held value.
      args.CloseOut.Apply(closeOut => {
        service.ExportToFile(closeOut);
      });
    }

    public void Notify(SystemDayClosedEvent args) {
      EnsureDataIsPersisted(args.CloseOut);      
      service.ExportToFile(args.CloseOut);
    }

    // An opened close-out is still saved but is not exported; only a close-out with IsOpened false
    // reaches the file.
    public void Notify(HubSystemCloseOutChangedEvent args) {
      EnsureDataIsPersisted(args.CloseOut);
      if (!args.CloseOut.IsOpened) {
        service.ExportToFile(args.CloseOut);
      }
    }

    // Cash transactions skip the profile check and are exported as registered.
    public void Notify(CashTransactionRegisteredEvent args) {
      EnsureDataIsPersisted(args.Transaction);
      service.ExportToFile(args.Transaction);
    }

    public void Notify(DeliveryNoteCreatedEvent args) {
      EnsureDataIsPersisted(args.DeliveryNote);
      if (args.Profile != DomainEventProfile.Default) {
        args.DeliveryNote.UndoProcess();
      }
      service.ExportToFile(args.DeliveryNote);
    }

    public void Notify(DeliveryNotePaymentAddedEvent args) {
      EnsureDataIsPersisted(args.DeliveryNote);
      if (args.Profile != DomainEventProfile.Default) {
        args.DeliveryNote.UndoProcess();
      }
      service.ExportToFile(args.DeliveryNote);
    }

    // Both notes are saved before either is undone, and the original is exported before its
    // cancellation note, so the two exports always appear in that order.
    public void Notify(DeliveryNoteCancelledEvent args) {
      EnsureDataIsPersisted(args.OriginalNote);
      EnsureDataIsPersisted(args.CancellationNote);
      if (args.Profile != DomainEventProfile.Default) {
        args.OriginalNote.UndoProcess();
        args.CancellationNote.UndoProcess();
      }
      service.ExportToFile(args.OriginalNote);
      service.ExportToFile(args.CancellationNote);
    }

    public void Notify(SalesOrderCreatedEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    public void Notify(SalesOrderPaymentAddedEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    public void Notify(SalesOrderCancelledEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    // Saves and exports each delivered order in turn, with no profile check. An empty
    // DeliveredOrders list does nothing.
    public void Notify(SalesOrdersDeliveredEvent args) {
      foreach(var order in args.DeliveredOrders) {
        EnsureDataIsPersisted(order);
        service.ExportToFile(order);
      }
    }

    public void Notify(HubSalesOrderCancelledEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    public void Notify(HubSalesOrderCreatedEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    public void Notify(SalesOrderDeliveryAddressChangedEvent args) {
      EnsureDataIsPersisted(args.SalesOrder);
      if (args.Profile != DomainEventProfile.Default) {
        args.SalesOrder.UndoProcess();
      }
      service.ExportToFile(args.SalesOrder);
    }

    public void Notify(HubDeliveryNoteCreatedEvent args) {
      EnsureDataIsPersisted(args.DeliveryNote);
      if (args.Profile != DomainEventProfile.Default) {
        args.DeliveryNote.UndoProcess();
      }
      service.ExportToFile(args.DeliveryNote);
    }

    // The ticket itself is saved but never exported; the export is either its sales order or, when
    // none exists, its delivery note. If neither lookup finds a document, the handler only saves
    // the ticket.
    public void Notify(HubTicketPaymentRegisteredEvent args) {
      EnsureDataIsPersisted(args.Ticket);
      // A sales order takes precedence: when one is found, the delivery note repository is not
      // consulted at all.
      var salesOrder = salesOrderRepository.GetByTicketId(args.Ticket.Id);
      if (salesOrder != null) {
        if (args.Profile != DomainEventProfile.Default) {
          salesOrder.UndoProcess();
        }
        service.ExportToFile(salesOrder);
      } else {
        var deliveryNote = deliveryNoteRepository.FindByTicketId(args.Ticket.Id);
        if (deliveryNote != null) {
          if (args.Profile != DomainEventProfile.Default) {
            deliveryNote.UndoProcess();
          }
          service.ExportToFile(deliveryNote);
        }
      }
    }

    // Hub cash transactions are handled like local ones: save and export, with no profile check.
    public void Notify(HubCashTransactionRegisteredEvent args) {
      EnsureDataIsPersisted(args.Transaction);
      service.ExportToFile(args.Transaction);
    }

    // Hub POS close-outs are exported unconditionally, unlike hub system close-outs, which are
    // first checked for IsOpened.
    public void Notify(HubPosCloseOutRegisteredEvent args) {
      EnsureDataIsPersisted(args.CloseOut);
      service.ExportToFile(args.CloseOut);
    }

    public void Notify(HubInvoicePaymentChangedEvent args) {
      EnsureDataIsPersisted(args.Invoice);
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }

    public void Notify(HubInvoiceTipsUpdatedEvent args) {
      EnsureDataIsPersisted(args.Invoice);
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }

    public void Notify(HubInvoiceCreatedEvent args) {
      EnsureDataIsPersisted(args.Invoice);
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }
    
    // Flushes the current session so that pending changes are sent to the database; the save
    // helpers below call SaveOrUpdate and never flush.
    void EnsureDataIsDeleted() {
        UnitOfWork.CurrentSession.Flush();
    }

    // For a Maybe argument this overload is more specific than the generic one below, so it is
    // chosen, and Apply forwards the wrapped value to the generic overload. An empty Maybe saves
    // nothing.
    void EnsureDataIsPersisted<T>(Maybe<T> maybeEntity) {
      maybeEntity.Apply(EnsureDataIsPersisted);
    }
    
    // Registers the entity with the ambient session, so a unit of work must be active when an
    // event is handled; every handler relies on this before it exports.
    void EnsureDataIsPersisted<T>(T entity) {
      UnitOfWork.CurrentSession.SaveOrUpdate(entity);
    }
    
    public void Notify(PurchaseOrderUpdatedEvent args) {
      EnsureDataIsPersisted(args.PurchaseOrder);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseOrder.UndoProcess();
      }
      service.ExportToFile(args.PurchaseOrder);
    }
    
    public void Notify(PurchaseOrderConfirmedEvent args) {
      EnsureDataIsPersisted(args.PurchaseOrder);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseOrder.UndoProcess();
      }
      service.ExportToFile(args.PurchaseOrder);
    }
    
    public void Notify(PurchaseOrderConfirmUndoneEvent args) {
      EnsureDataIsPersisted(args.PurchaseOrder);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseOrder.UndoProcess();
      }
      service.ExportToFile(args.PurchaseOrder);
    }
    
    // Lines without a PurchaseOrderLineId are skipped, and each linked line yields one purchase
    // order export. Two lines from the same order export that order twice because no Distinct is
    // applied. Linked purchase orders go out before the note and without UndoProcess.
    public void Notify(IncomingDeliveryNoteConfirmedEvent args) {
      EnsureDataIsPersisted(args.Note);      
      args.Note.Lines.Where(x => x.PurchaseOrderLineId.HasValue)
        .Select(x => x.PurchaseOrderLineId.Value)
        .Select(purchaseOrderLineId => purchaseOrderRepository.FindByLineId(purchaseOrderLineId))
        .Each(service.ExportToFile);
      // The profile-based UndoProcess runs after the purchase orders are exported and affects only
      // the incoming note.
      if (args.Profile != DomainEventProfile.Default) {
        args.Note.UndoProcess();
      }
      service.ExportToFile(args.Note);
    }
    
    // Each delivery note attached to the purchase invoice is exported as is, before the invoice
    // and before its UndoProcess.
    public void Notify(PurchaseInvoiceUpdatedEvent args) {
      EnsureDataIsPersisted(args.PurchaseInvoice);      
      args.PurchaseInvoice.DeliveryNotes.Each(service.ExportToFile);
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseInvoice.UndoProcess();
      }
      service.ExportToFile(args.PurchaseInvoice);
    }
    
    // Accounting and undoing accounting share one sequence: save, undo outside the default
    // profile, export the purchase invoice.
    public void Notify(PurchaseInvoiceAccountedEvent args) {
      EnsureDataIsPersisted(args.PurchaseInvoice);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseInvoice.UndoProcess();
      }
      service.ExportToFile(args.PurchaseInvoice);
    }
    
    public void Notify(PurchaseInvoiceAccountUndoneEvent args) {
      EnsureDataIsPersisted(args.PurchaseInvoice);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseInvoice.UndoProcess();
      }
      service.ExportToFile(args.PurchaseInvoice);
    }
    
    // Ignoring pending quantities re-exports the purchase order in the same way as any other
    // purchase order update.
    public void Notify(PurchaseOrderPendingQuantitiesIgnoredEvent args) {
      EnsureDataIsPersisted(args.PurchaseOrder);      
      if (args.Profile != DomainEventProfile.Default) {
        args.PurchaseOrder.UndoProcess();
      }
      service.ExportToFile(args.PurchaseOrder);
    }

    // Changes to an invoice's customer data trigger a complete re-export of the invoice, not an
    // export of the changed fields alone.
    public void Notify(InvoiceCustomerDataUpdatedEvent args) {
      EnsureDataIsPersisted(args.Invoice);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }

    // Delivery note customer data updates and customer changes (next handler) follow the same
    // save, undo and export steps on args.Note.
    public void Notify(DeliveryNoteCustomerDataUpdatedEvent args) {
      EnsureDataIsPersisted(args.Note);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Note.UndoProcess();
      }
      service.ExportToFile(args.Note);
    }

    public void Notify(DeliveryNoteCustomerChangedEvent args) {
      EnsureDataIsPersisted(args.Note);
      if (args.Profile != DomainEventProfile.Default) {
        args.Note.UndoProcess();
      }
      service.ExportToFile(args.Note);
    }

    // Sales order customer changes use args.Order rather than args.SalesOrder, but otherwise match
    // the other sales order handlers.
    public void Notify(SalesOrderCustomerChangedEvent args) {
      EnsureDataIsPersisted(args.Order);
      if (args.Profile != DomainEventProfile.Default) {
        args.Order.UndoProcess();
      }
      service.ExportToFile(args.Order);
    }

    // The hub variants of the customer events below follow the same sequence as their local
    // counterparts.
    public void Notify(HubSalesOrderCustomerDataUpdatedEvent args) {
      EnsureDataIsPersisted(args.Order);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Order.UndoProcess();
      }
      service.ExportToFile(args.Order);
    }

    public void Notify(HubSalesOrderCustomerChangedEvent args) {
      EnsureDataIsPersisted(args.Order);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Order.UndoProcess();
      }
      service.ExportToFile(args.Order);
    }

    public void Notify(HubDeliveryNoteCustomerDataUpdatedEvent args) {
      EnsureDataIsPersisted(args.Note);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Note.UndoProcess();
      }
      service.ExportToFile(args.Note);
    }

    public void Notify(HubDeliveryNoteCustomerChangedEvent args) {
      EnsureDataIsPersisted(args.Note);
      if (args.Profile != DomainEventProfile.Default) {
        args.Note.UndoProcess();
      }
      service.ExportToFile(args.Note);
    }

    public void Notify(HubInvoiceCustomerDataUpdatedEvent args) {
      EnsureDataIsPersisted(args.Invoice);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }

    // Adding a tip re-exports the whole invoice, matching HubInvoiceTipsUpdatedEvent for hub-side
    // tips.
    public void Notify(InvoiceTipAddedEvent args) {
      EnsureDataIsPersisted(args.Invoice);      
      if (args.Profile != DomainEventProfile.Default) {
        args.Invoice.UndoProcess();
      }
      service.ExportToFile(args.Invoice);
    }
  }
}
