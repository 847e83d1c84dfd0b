/*
 * Keeps lot traceability movements in step with stock documents by reacting to domain events about
 * invoices, delivery notes, incoming delivery notes, stock changes and productions. Each handler
 * that acts first asks the warehouse close-out repository to assert that the document's movements
 * may still change. It then either deletes the movements recorded for the document or deletes and
 * re-adds them. Deletion goes through the lot repository keyed by the origin's source id and
 * movement type. Additions look up each referenced lot through a getLot function and call
 * AddMovement with a warehouse, a MovementSource, a date and a signed quantity. The public static
 * AddLotMovements overloads take getLot as a parameter, so they can run against a lookup other
 * than the repository.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using System;
using System.Linq;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class TraceabilityListener :
        IDomainEventListener<InvoiceCreatedEvent>,
        IDomainEventListener<DeliveryNoteCreatedEvent>,
        IDomainEventListener<IncomingDeliveryNoteConfirmedEvent>,
        IDomainEventListener<IncomingDeliveryNoteDeletedEvent>,
        IDomainEventListener<IncomingDeliveryNoteConfirmedUndoneEvent>,
        IDomainEventListener<StockChangeDeletedEvent>,
        IDomainEventListener<StockChangeUpdatedEvent>,
        IDomainEventListener<ProductionCompletedEvent>,
        IDomainEventListener<ProductionDeletedEvent>,
        IDomainEventListener<DeliveryNoteDeletedEvent>,
        IDomainEventListener<DeliveryNoteReopenedEvent>,
        IDomainEventListener<HubDeliveryNoteCreatedEvent>,
        IDomainEventListener<HubInvoiceCreatedEvent>,
        IDomainEventListener<HubStockChangeRegisteredEvent>

    {
        /// <summary>
        /// Supplies lots by id for the additions and deletes movements by origin.
        /// </summary>
        private readonly ILotRepository lotRepository;
        /// <summary>
        /// Guards every change: its assertion runs before any movement is deleted or added.
        /// </summary>
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public TraceabilityListener(
            ILotRepository lotRepository,
            IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.lotRepository = lotRepository;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            // For invoices this assertion runs here and again inside UpdateMovements once the
            // delivery-note case has been skipped.
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Invoice);
            UpdateMovements(args.Invoice);
        }

        public void Notify(DeliveryNoteCreatedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            UpdateLotMovements(args.DeliveryNote);
        }

        public void Notify(DeliveryNoteReopenedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            // Delivery-note movements are stored under the note's Ticket as origin (see
            // UpdateLotMovements(DeliveryNote)), so the Ticket is what must be passed to delete
            // them.
            DeleteLotMovements(args.Note.Ticket);
        }

        public void Notify(DeliveryNoteDeletedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            DeleteLotMovements(args.DeliveryNote.Ticket);
        }

        public void Notify(IncomingDeliveryNoteConfirmedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            UpdateLotMovements(args.Note);
        }

        public void Notify(IncomingDeliveryNoteDeletedEvent args)
        {
            // Only confirmation adds movements for an incoming note, so a draft has nothing to
            // remove; the close-out assertion is skipped as well.
            if (args.Note.Status == IncomingDeliveryNoteStatus.Draft)
                return;

            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            DeleteLotMovements(args.Note);
        }

        public void Notify(IncomingDeliveryNoteConfirmedUndoneEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Note);
            DeleteLotMovements(args.Note);
        }

        public void Notify(StockChangeUpdatedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            UpdateLotMovements(args.StockChange);
        }

        public void Notify(ProductionCompletedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Production);
            UpdateLotMovements(args.Production);
        }

        public void Notify(ProductionDeletedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Production);
            DeleteLotMovements(args.Production);
        }

        public void Notify(StockChangeDeletedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            this.DeleteLotMovements(args.StockChange);
        }

        public void Notify(HubDeliveryNoteCreatedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.DeliveryNote);
            UpdateLotMovements(args.DeliveryNote);
        }

        public void Notify(HubInvoiceCreatedEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.Invoice);
            UpdateMovements(args.Invoice);
        }

        public void Notify(HubStockChangeRegisteredEvent args)
        {
            warehouseCloseOutRepository.AssertCanUpdateMovements(args.StockChange);
            UpdateLotMovements(args.StockChange);
        }

        #region private methods

        private void UpdateLotMovements(StockChange stockChange)
        {
            // Deleting before adding makes the update repeatable: handling the same stock change
            // twice leaves one set of movements, not two.
            DeleteLotMovements(stockChange);
            AddLotMovements(stockChange, lotRepository.FindById);
        }

        public static void AddLotMovements(StockChange stockChange, Func<int, Lot> getLot)
        {
            // Any type other than Transfer or Variation falls through to the loss branch.
            if (stockChange.Type == StockChangeType.Transfer)
                AddLotMovementsFromStockChangeTransfer(stockChange, getLot);
            else if (stockChange.Type == StockChangeType.Variation)
                AddLotMovementsFromStockChangeVariation(stockChange, getLot);
            else
                AddLotMovementsFromStockChangeLoss(stockChange, getLot);
        }

        private static void AddLotMovementsFromStockChangeLoss(StockChange stockChange, Func<int, Lot> getLot)
        {
            // Lines with LotId 0 carry no lot and are skipped. Loss quantities are negated and
            // converted to base units, e.g. 3 units with UnitToBaseFactor 12 give -36 at
            // ToWarehouse.
            stockChange.Lines.Where(line => line.Lot.LotId != 0)
                .Each(line => getLot.Invoke(line.Lot.LotId)
                        .ToMaybe()
                        .Apply(lot => lot.AddMovement(stockChange.ToWarehouse.Id,
                                                      MovementSource.From(stockChange, line),
                                                      stockChange.Date,
                                                      -line.Quantity * line.Product.Unit.UnitToBaseFactor)));
        }

        private static void AddLotMovementsFromStockChangeTransfer(StockChange stockChange, Func<int, Lot> getLot)
        {
            // A draft transfer moves no stock, so it records nothing.
            if (stockChange.TransferDetails.State == TransferState.Draft)
                return;

            // Only a received transfer gets the incoming half: a positive movement at ToWarehouse
            // dated by ReceptionDate, whose Value must then be set.
            if (stockChange.TransferDetails.State == TransferState.Received)
            {
                stockChange.Lines.Where(line => line.Lot.LotId != 0)
                    .Each(line => getLot.Invoke(line.Lot.LotId)
                                    .ToMaybe()
                                    .Apply(lot => lot.AddMovement(stockChange.ToWarehouse.Id,
                                                                  MovementSource.From(stockChange, line),
                                                                  stockChange.TransferDetails.ReceptionDate.Value,
                                                                  line.Quantity * line.Product.Unit.UnitToBaseFactor)));
            }
            // The outgoing half is written for every non-draft state, dated by the stock change's
            // own date. A transfer of 5 units with factor 1 that is sent but not yet received
            // shows only -5 at FromWarehouse; once received, +5 at ToWarehouse is added too.
            stockChange.Lines.Where(line => line.Lot.LotId != 0)
                .Each(line => getLot.Invoke(line.Lot.LotId)
                                .ToMaybe()
                                .Apply(lot => lot.AddMovement(stockChange.TransferDetails.FromWarehouse.Id,
                                                              MovementSource.From(stockChange, line),
                                                              stockChange.Date,
                                                              -line.Quantity * line.Product.Unit.UnitToBaseFactor)));
        }

        private static void AddLotMovementsFromStockChangeVariation(StockChange stockChange, Func<int, Lot> getLot)
        {
            // Variation quantities keep the line's own sign, so a negative line lowers the lot and
            // a positive one raises it, scaled by UnitToBaseFactor.
            stockChange.Lines.Where(line => line.Lot.LotId != 0)
                .Each(line => getLot.Invoke(line.Lot.LotId)
                                .ToMaybe()
                                .Apply(lot => lot.AddMovement(stockChange.ToWarehouse.Id,
                                                              MovementSource.From(stockChange, line),
                                                              stockChange.Date,
                                                              line.Quantity * line.Product.Unit.UnitToBaseFactor)));
        }

        private void UpdateLotMovements(IncomingDeliveryNote note)
        {
            DeleteLotMovements(note);
            AddLotMovements(note, lotRepository.FindById);
        }

        public static void AddLotMovements(IncomingDeliveryNote note, Func<int, Lot> getLot)
        {
            // Incoming notes add QuantityInSaleUnit unsigned and without the UnitToBaseFactor
            // scaling used for stock changes.
            note.Lines.Where(line => line.Lot.LotId != 0)
                .Each(line => getLot.Invoke(line.Lot.LotId)
                                .ToMaybe()
                                .Apply(lot => lot.AddMovement(note.Warehouse.Id,
                                                              MovementSource.From(note, line),
                                                              note.Date,
                                                              line.QuantityInSaleUnit)));
        }

        private void UpdateLotMovements(Production production)
        {
            DeleteLotMovements(production);
            AddLotMovements(production, lotRepository.FindById);
        }

        public static void AddLotMovements(Production production, Func<int, Lot> getLot)
        {
            foreach (var line in production.Lines)
            {
                // A production line may draw from several lots. Each lot entry gets its own
                // movement with its stored quantity, and all of them are sourced to the same
                // production line.
                foreach (var quantityByLot in line.QuantityByLots.Where(x => x.Lot.LotId != 0))
                {
                    getLot.Invoke(quantityByLot.Lot.LotId)
                            .ToMaybe()
                            .Apply(lot => lot.AddMovement(production.Warehouse.Id,
                                                          MovementSource.From(production, line),
                                                          production.Date,
                                                          quantityByLot.Quantity));
                }
            }
        }

        private void UpdateLotMovements(Ticket ticket, DateTime movementDate)
        {
            // Same delete-then-add pattern as the other updates, with the date supplied by the
            // caller instead of read from the ticket.
            DeleteLotMovements(ticket);
            AddLotMovements(ticket, movementDate, lotRepository.FindById);
        }

        private void UpdateMovements(Invoice invoice)
        {
            // Invoices of delivery notes are skipped: the notes carry their own movements. The others
            // hold exactly one Ticket, otherwise Cast or Single throws.
            if (invoice.ContentType == InvoiceContentType.DeliveryNotes)
                return;

            warehouseCloseOutRepository.AssertCanUpdateMovements(invoice);
            var ticket = invoice.Items.Cast<Ticket>().Single();
            // The invoice's business day, not the ticket's time, dates the movements.
            UpdateLotMovements(ticket, invoice.BusinessDay);
        }

        public static void AddLotMovements(Ticket ticket, DateTime movementDate, Func<int, Lot> getLot)
        {
            ticket.Lines.Each(line =>
            {
                // A product's own lot is consumed by quantity times SaleFormatRatio and negated;
                // lot id 0 means the product is not lot-tracked.
                if (line.Product.Lot.Id != 0)
                {
                    getLot.Invoke(line.Product.Lot.Id)
                            .ToMaybe()
                            .Apply(lot => lot.AddMovement(line.WarehouseId,
                                                          MovementSource.From(ticket, line),
                                                          movementDate,
                                                          -line.Quantity * line.Product.SaleFormatRatio));
                }

                // Add-ins with a lot are consumed as well, scaled by the add-in's ratio: 2 units
                // of a line with an add-in ratio of 0.5 give -1 on the add-in's lot. Movements go
                // to the line's warehouse and are sourced to the parent line. ToList is needed
                // because ForEach is a List method.
                line.Addins.Where(x => x.Lot.Id != 0)
                    .ToList()
                    .ForEach(addin => getLot.Invoke(addin.Lot.Id)
                                            .ToMaybe()
                                            .Apply(lot => lot.AddMovement(line.WarehouseId,
                                                                          MovementSource.From(ticket, line),
                                                                          movementDate,
                                                                          -line.Quantity * addin.SaleFormatRatio)));
            });
        }

        private void DeleteLotMovements(IMovementOrigin origin)
        {
            // Removes all movements recorded under this origin's id and type, so it works for
            // every document kind the listener handles.
            lotRepository.DeleteMovementsFrom(origin.GetSourceId(), origin.GetMovementType());
        }

        private void UpdateLotMovements(DeliveryNote deliveryNote)
        {
            // A delivery note's movements are its ticket's lines, dated by the note's business day
            // and keyed to the ticket as origin.
            UpdateLotMovements(deliveryNote.Ticket, deliveryNote.BusinessDay);
        }

        #endregion private methods
    }
}
