/*
 * Keeps warehouse stock movements in step with the domain documents that cause them: incoming and
 * outgoing delivery notes, inventories, stock changes, invoices, tickets and productions. Each
 * handler first syncs the current unit-of-work session, by SaveOrUpdate for changed entities or
 * Flush after deletions. It then asks the close-out repository to assert that movements may still
 * change, and finally rebuilds or deletes the document's movements, keyed by its source id and
 * movement type. When a handler asks for inventory updates, inventories found through the DAO for
 * the affected dates, warehouses and products get their expected stock recalculated and their own
 * movements rebuilt. Incoming delivery note handlers also move purchase order delivered quantities
 * up or down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using Movement = CALVILIO.POS.Domain.Warehouse.Movement;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    /// <summary>
    /// One Notify overload per event type; the only state is the injected collaborators, so every
    /// call works from the current session and repositories.
    /// </summary>
    public class WarehouseListener :
        IDomainEventListener<Events.IncomingDeliveryNoteConfirmedEvent>,
        IDomainEventListener<Events.IncomingDeliveryNoteDeletedEvent>,
        IDomainEventListener<Events.IncomingDeliveryNoteConfirmedUndoneEvent>,
        IDomainEventListener<Events.DeliveryNoteDeletedEvent>,
        IDomainEventListener<Events.DeliveryNoteReopenedEvent>,
        IDomainEventListener<Events.InventoryConfirmedEvent>,
        IDomainEventListener<Events.InventoryDeletedEvent>,
        IDomainEventListener<Events.StockChangeUpdatedEvent>,
        IDomainEventListener<Events.StockChangeDeletedEvent>,
        IDomainEventListener<Events.InvoiceCreatedEvent>,
        IDomainEventListener<Events.DeliveryNoteCreatedEvent>,
        IDomainEventListener<Events.TicketLinesPreparedEvent>,
        IDomainEventListener<Events.TicketLinesCancelledEvent>,
        IDomainEventListener<Events.TicketCancelledEvent>,
        IDomainEventListener<Events.TicketsJointEvent>,
        IDomainEventListener<Events.IncomingDeliveryNoteLinesClearedEvent>,
        IDomainEventListener<Events.IncomingDeliveryNoteLineAddedEvent>,
        IDomainEventListener<Events.HubDeliveryNoteCreatedEvent>,
        IDomainEventListener<Events.HubInvoiceCreatedEvent>,
        IDomainEventListener<Events.HubStockChangeRegisteredEvent>,
        IDomainEventListener<Events.ProductionCompletedEvent>,
        IDomainEventListener<Events.ProductionDeletedEvent>,
        IDomainEventListener<Events.TicketDeletedEvent>, IDomainEventListener<Events.InventoryConfirmedUndoneEvent>
    {
        // Reads, deletes and adds movements and computes stocks; it is the sole place movements
        // are written.
        private readonly IMovementDAO dao;
        private readonly IMovementFactory factory;
        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;
        private readonly IInventoryRepository inventoryRepository;
        private readonly ILineCancellationReasonRepository lineCancellationReasonRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IStockChangeRepository stockChangeRepository;
        private readonly IWarehouseRepository warehouseRepository;


        public WarehouseListener(IMovementDAO dao, IMovementFactory factory, IPurchaseOrderRepository purchaseOrderRepository, IWarehouseCloseOutRepository warehouseCloseOutRepository, IInventoryRepository inventoryRepository, ILineCancellationReasonRepository lineCancellationReasonRepository, ISaleFormatRepository saleFormatRepository, IStockChangeRepository stockChangeRepository, IWarehouseRepository warehouseRepository)
        {
            this.dao = dao;
            this.factory = factory;
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
            this.inventoryRepository = inventoryRepository;
            this.lineCancellationReasonRepository = lineCancellationReasonRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.stockChangeRepository = stockChangeRepository;
            this.warehouseRepository = warehouseRepository;
        }

        // Confirming an incoming note replaces its movements and refreshes the inventories touched
        // by both the old and the new movements.
        public void Notify(Events.IncomingDeliveryNoteConfirmedEvent args)
        {
            EnsureDataIsPersisted(args.Note);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            Movement[] movements = factory.CreateFrom(args.Note).ToArray();
            UpdateMovementsFrom(args.Note, movements, true);
        }

        // Flush is used instead of SaveOrUpdate because the note is gone. Purchase order
        // quantities are reversed before the movements are dropped, and the old movements are read
        // first so the inventories they touched can be recalculated.
        public void Notify(Events.IncomingDeliveryNoteDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            RestoreDeliveredQuantity(args.Note.Lines);
            DeleteMovementsFrom(args.Note, true);
        }

        // Undoing confirmation drops the movements but leaves purchase order delivered quantities
        // as they are.
        public void Notify(Events.IncomingDeliveryNoteConfirmedUndoneEvent args)
        {
            EnsureDataIsPersisted(args.Note);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            DeleteMovementsFrom(args.Note, true);
        }

        // The inventory's own id goes to the DAO as ignoredInventoryId when the following
        // inventories are looked up for recalculation.
        public void Notify(Events.InventoryConfirmedEvent args)
        {
            EnsureDataIsPersisted(args.Inventory);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Inventory);
            Movement[] movements = factory.CreateFrom(args.Inventory).ToArray();
            UpdateMovementsFrom(args.Inventory, movements, true, args.Inventory.Id);
        }

        public void Notify(Events.InventoryConfirmedUndoneEvent args)
        {
            EnsureDataIsPersisted(args.Inventory);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Inventory);
            DeleteMovementsFrom(args.Inventory, true);
        }

        public void Notify(Events.InventoryDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Inventory);
            DeleteMovementsFrom(args.Inventory, true);
        }

        public void Notify(Events.StockChangeUpdatedEvent args)
        {
            EnsureDataIsPersisted(args.StockChange);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            Movement[] movements = factory.CreateFrom(args.StockChange).ToArray();
            UpdateMovementsFrom(args.StockChange, movements, true);
        }

        public void Notify(Events.StockChangeDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            DeleteMovementsFrom(args.StockChange, true);
        }

        // No assertion runs here before the call; UpdateInvoiceMovements asserts only for invoices
        // that do not contain delivery notes.
        public void Notify(Events.InvoiceCreatedEvent args)
        {
            EnsureDataIsPersisted(args.Invoice);
            UpdateInvoiceMovements(args.Invoice);
        }

        // Outgoing delivery notes rebuild movements without touching inventories, unlike incoming
        // notes.
        public void Notify(Events.DeliveryNoteCreatedEvent args)
        {
            EnsureDataIsPersisted(args.DeliveryNote);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            Movement[] movements = factory.CreateFrom(args.DeliveryNote).ToArray();
            UpdateMovementsFrom(args.DeliveryNote, movements);
        }

        public void Notify(Events.HubDeliveryNoteCreatedEvent args)
        {
            EnsureDataIsPersisted(args.DeliveryNote);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            Movement[] movements = factory.CreateFrom(args.DeliveryNote).ToArray();
            UpdateMovementsFrom(args.DeliveryNote, movements);
        }

        // Reopening removes the note's movements; nothing is recreated until another event
        // rebuilds them.
        public void Notify(Events.DeliveryNoteReopenedEvent args)
        {
            EnsureDataIsPersisted(args.Note);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            DeleteMovementsFrom(args.Note);
        }

        public void Notify(Events.DeliveryNoteDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            DeleteMovementsFrom(args.DeliveryNote);
        }

        // Each distinct ticket is saved once, but movements are rebuilt once per prepared entry. A
        // ticket listed twice is rebuilt twice, which gives the same result because each rebuild
        // deletes before adding.
        public void Notify(Events.TicketLinesPreparedEvent args)
        {
            args.PreparedTickets.Select(x => x.Ticket).Distinct().ToList().ForEach(EnsureDataIsPersisted);

            args.PreparedTickets.ToList().ForEach(x =>
            {
                DateTime date = x.Ticket.BusinessDay;
                
                warehouseCloseOutRepository.AssertCanUpdateMovements(x.Ticket, date);
                
                Movement[] movements = factory.CreateFrom(x.Ticket, date).ToArray();                
                UpdateMovementsFrom(x.Ticket, movements);
            });
        }

        // The close-out check covers the cancelled lines together with the ticket's remaining
        // lines. Movements are then rebuilt from the ticket's current lines, and a loss is
        // recorded last.
        public void Notify(Events.TicketLinesCancelledEvent args)
        {
            EnsureDataIsPersisted(args.CancelledPreparedTicket.Ticket);

            DateTime date = args.CancelledPreparedTicket.Ticket.BusinessDay;

            warehouseCloseOutRepository.AssertCanUpdateMovements(args.CancelledLines.Concat(args.CancelledPreparedTicket.Ticket.Lines), date);

            Movement[] movements = factory.CreateFrom(args.CancelledPreparedTicket.Ticket, date).ToArray();
            UpdateMovementsFrom(args.CancelledPreparedTicket.Ticket, movements);
            
            CreateLossIfNeeded(args);            
        }

        // The reason is looked up from the first cancelled line's text only, and First() throws if
        // CancelledLines is empty. No loss is made when the reason is unknown, when it does not
        // generate losses, or when only menu header lines were cancelled. For example, three
        // cancelled lines with one header give a loss built from two lines.
        private void CreateLossIfNeeded(Events.TicketLinesCancelledEvent args)
        {
            LineCancellationReason reason = lineCancellationReasonRepository.GetByText(args.CancelledLines.First().CancelReason);

            if (reason == null) return;
            if (!reason.GenerateLoss) return;

            TicketLine[] lines = args.CancelledLines.Where(x => x.Type != SoldProductType.MenuHeader).ToArray();

            if (lines.Length == 0) return;

            // The loss is booked against the warehouse found for the event's POS and sale center,
            // and carries the reason text.
            var stockChange = StockChange.LossFrom(saleFormatRepository.FindById, lines, warehouseRepository.FindByPosAndSaleCenter(args.Pos.Id, args.SaleCenterId), reason.Text);
            
            stockChangeRepository.Save(stockChange);
            stockChange.Updated();
        }

        // Only the origin ticket's movements are removed here; nothing is rebuilt for it.
        public void Notify(Events.TicketsJointEvent args)
        {
            EnsureDataIsPersisted(args.OriginTicket);

            warehouseCloseOutRepository.AssertCanUpdateMovements(args.OriginTicket, args.OriginTicket.BusinessDay);

            DeleteMovementsFrom(args.OriginTicket);
        }

        // The close-out check runs on the lines behind the cancelled entries, obtained through
        // GetLine, at the ticket's business day. All of the ticket's movements are then deleted.
        public void Notify(Events.TicketCancelledEvent args)
        {
            EnsureDataIsPersisted(args.Ticket);

            warehouseCloseOutRepository.AssertCanUpdateMovements(args.CancelledLines.Select(x => x.GetLine()), args.Ticket.BusinessDay);

            DeleteMovementsFrom(args.Ticket);
        }

        // Clearing lines only reverses the purchase order quantities for those lines; the
        // movements stay unchanged.
        public void Notify(Events.IncomingDeliveryNoteLinesClearedEvent args)
        {
            EnsureDataIsPersisted(args.Note);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            RestoreDeliveredQuantity(args.Lines);
        }

        public void Notify(Events.HubStockChangeRegisteredEvent args)
        {
            EnsureDataIsPersisted(args.StockChange);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            Movement[] movements = factory.CreateFrom(args.StockChange).ToArray();
            UpdateMovementsFrom(args.StockChange, movements, true);
        }

        // A line linked to a purchase order line adds its purchase-unit quantity to that order's
        // delivered amount; lines without a link change nothing.
        public void Notify(Events.IncomingDeliveryNoteLineAddedEvent args)
        {
            EnsureDataIsPersisted(args.Note);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);

            int? lineId = args.Line.PurchaseOrderLineId;
            if (lineId.HasValue)
                purchaseOrderRepository.FindByLineId(lineId.Value).Deliver(lineId.Value, args.Line.QuantityInPurchaseUnit);
        }

        // The assertion runs for every hub invoice, so invoices that do not contain delivery notes
        // are checked twice.
        public void Notify(Events.HubInvoiceCreatedEvent args)
        {
            EnsureDataIsPersisted(args.Invoice);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Invoice);
            UpdateInvoiceMovements(args.Invoice);
        }

        public void Notify(Events.ProductionCompletedEvent args)
        {
            EnsureDataIsPersisted(args.Production);
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Production);
            Movement[] movements = factory.CreateFrom(args.Production).ToArray();
            UpdateMovementsFrom(args.Production, movements, true);
        }

        public void Notify(Events.ProductionDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Production);
            DeleteMovementsFrom(args.Production, true);
        }

        // Flush first, then the deleted ticket's movements are removed at its business day.
        public void Notify(Events.TicketDeletedEvent args)
        {
            EnsureDataIsDeleted();
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Ticket, args.Ticket.BusinessDay);
            DeleteMovementsFrom(args.Ticket);
        }

        // Reverses deliveries by passing the negated quantity, so a line of 5 calls Deliver(id,
        // -5). Lines with no purchase order line are skipped.
        private void RestoreDeliveredQuantity(IEnumerable<IncomingDeliveryNoteLine> lines)
        {
            foreach (IncomingDeliveryNoteLine line in lines.Where(x => x.PurchaseOrderLineId.HasValue))
                purchaseOrderRepository.FindByLineId(line.PurchaseOrderLineId.Value)
                    .Deliver(line.PurchaseOrderLineId.Value, -line.QuantityInPurchaseUnit);
        }

        // Invoices of delivery notes return without asserting or changing movements.
        private void UpdateInvoiceMovements(Invoice invoice)
        {
            if (invoice.ContentType == InvoiceContentType.DeliveryNotes) return;

            warehouseCloseOutRepository.AssertCanUpdateMovements(invoice);

            // Cast throws if any item is not a Ticket, and Single throws unless there is exactly
            // one item. Movements use the invoice's business day and are keyed to the ticket, so
            // they replace that ticket's movements.
            Ticket ticket = invoice.Items.Cast<Ticket>().Single();
            Movement[] movements = factory.CreateFrom(ticket, invoice.BusinessDay).ToArray();
            UpdateMovementsFrom(ticket, movements);
        }

        // Existing movements are read before deletion, and only when inventories must be
        // refreshed, because they are gone afterwards. They tell which inventories were affected
        // by the removed stock.
        private void DeleteMovementsFrom(IMovementOrigin origin, bool updateInventories = false)
        {
            Movement[] productMovements = updateInventories
                ? dao.GetMovements(origin.GetSourceId(), origin.GetMovementType()).ToArray()
                : new Movement[0];

            dao.DeleteFromSource(origin.GetSourceId(), origin.GetMovementType());

            if (updateInventories)
                UpdateInventories(productMovements);
        }

        // Delete and add run in this order so a rebuild never doubles movements. With
        // updateInventories, inventories are recalculated from the old movements and again from
        // the new ones, so an inventory sharing both can be recalculated twice.
        private void UpdateMovementsFrom(IMovementOrigin origin, Movement[] movements, bool updateInventories = false, int? ignoredInventoryId = null)
        {
            DeleteMovementsFrom(origin, updateInventories);

            dao.AddRange(movements);

            if (updateInventories)
                UpdateInventories(movements, ignoredInventoryId);
        }

        // Movements are grouped by date and warehouse. For example, (d1,W1,A), (d1,W1,B) and
        // (d2,W1,A) give d1/W1 with products [A,B] and d2/W1 with [A]; the product list can repeat
        // a product.
        private void UpdateInventories(Movement[] movements, int? ignoredInventoryId = null)
        {
            if (!movements.Any()) return;

            movements.GroupBy(x => new { x.Date, x.WarehouseId })
                .Select(m => new
                {
                    WarehouseId = m.Key.WarehouseId,
                    Date = m.Key.Date,
                    Products = m.Select(x => x.Product).ToArray()
                })
                .Each(group =>
                {
                    // Results are grouped by inventory id so each inventory is loaded and rebuilt
                    // once per date-warehouse group.
                    dao.GetNextInventoryProductMovements(group.Date, group.WarehouseId, group.Products, ignoredInventoryId)
                        .GroupBy(x => x.InventoryId)
                        .Each(nextInventoryMovements =>
                        {
                            Inventory inventory = inventoryRepository.GetForModification(nextInventoryMovements.Key);

                            // An inventory the repository does not return for modification is
                            // skipped.
                            if (inventory == null) return;

                            // Stock is computed at the inventory's own warehouse and date, once
                            // per distinct product, and indexed by product id. A product id
                            // missing from the result would throw on lookup below.
                            IDictionary<int, Stock> stocks = dao.GetStocksInSaleUnitFor(inventory.Warehouse.Id, inventory.Date,
                                nextInventoryMovements.Select(x => x.ProductId).Distinct().ToArray());

                            nextInventoryMovements.Each(movementProduct =>
                            {
                                // Single requires exactly one line per product, size and color; no
                                // match or duplicates throw.
                                InventoryLine line = inventory.Lines.Single(l =>
                                    l.Product.Id == movementProduct.ProductId &&
                                    l.Product.Size.Id == movementProduct.SizeId &&
                                    l.Product.Color.Id == movementProduct.ColorId);

                                // Expected stock is the computed stock minus the line's
                                // difference. For example, a stock of 12 for the size and color
                                // and a difference of 2 give 10.
                                line.ExpectedStockInSaleUnit = stocks[movementProduct.ProductId].Get(line.Product.Size.Id, line.Product.Color.Id) - line.DifferenceInSaleUnit;
                            });

                            // The inventory's movements are rebuilt without updateInventories, so
                            // the recursion stops after this level.
                            UpdateMovementsFrom(inventory, factory.CreateFrom(inventory).ToArray());
                        });
                });
        }

        // Writes pending session changes, including the deletion that raised the event, to the
        // database before the DAO calls that follow.
        private void EnsureDataIsDeleted()
        {
            UnitOfWork.CurrentSession.Flush();
        }

        // Attaches the entity to the current session. It is generic so it can be passed as a
        // method group to ForEach for tickets.
        private void EnsureDataIsPersisted<T>(T entity)
        {
            UnitOfWork.CurrentSession.SaveOrUpdate(entity);
        }
    }
}
