/*
 * Turns ticket events into kitchen printer commands. Prepared lines, cancelled lines or tickets,
 * ordered-item requests, ticket joins and quantity changes each go to a factory method that builds
 * a sequence of commands. Each command is then run against the kitchen printing service through
 * one helper. A quantity change becomes a preparation or a cancellation of just the difference. A
 * print failure in one command is republished as a PrinterFailedEvent, and the remaining commands
 * still run.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class KitchenPrinterListener : IDomainEventListener<TicketLinesPreparedEvent>,
                                          IDomainEventListener<TicketLinesCancelledEvent>,
                                          IDomainEventListener<OrderedItemsRequestedEvent>,
                                          IDomainEventListener<TicketsJointEvent>,
                                          IDomainEventListener<TicketCancelledEvent>,
                                          IDomainEventListener<TicketLineQuantityChangedEvent>
    {
        private readonly IKitchenCommandFactory factory;
        private readonly IKitchenPrintingService service;

        public KitchenPrinterListener(IKitchenCommandFactory factory, IKitchenPrintingService service)
        {
            this.factory = factory;
            this.service = service;
        }

        public void Notify(TicketLinesPreparedEvent args)
        {
            factory.CreatePreparation(args.PreparedTickets, args.Pos, args.User, args.IsRepeatedOrder).Each(Execute);
        }

        public void Notify(TicketCancelledEvent args)
        {
            // Wraps the cancelled lines of a whole-ticket cancellation in a PreparedTicket so it
            // goes through the same factory call as line cancellations, using the POS the
            // cancellation came from.
            factory.CreateCancellation(new PreparedTicket(args.Ticket, args.CancelledLines), args.OriginPos, args.User).Each(Execute);
        }

        public void Notify(TicketLinesCancelledEvent args)
        {
            factory.CreateCancellation(args.CancelledPreparedTicket, args.Pos, args.User).Each(Execute);
        }

        public void Notify(OrderedItemsRequestedEvent args)
        {
            factory.CreateOrderedItemsRequest(args.PreparedTickets, args.Pos, args.User, args.Mode).Each(Execute);
        }

        public void Notify(TicketLineQuantityChangedEvent args)
        {
            // Lines still in New status, and events flagged not to reach kitchen printers, produce
            // no command.
            if (args.Line.Status == Common.Ordering.TicketLineStatus.New || !args.NotifyInKitchenPrinters)
            {
                return;
            }
            // A negative original quantity is treated as 0. Original 2 and now 5 gives +3, a
            // preparation of 3; original 5 and now 2 gives -3, a cancellation of 3; original -1
            // and now 2 gives +2.
            decimal delta = args.Line.Quantity - Math.Max(args.OriginalQuantity, 0);
            if (delta == 0)
            {
                return;
            }
            // Only the changed amount, as a positive quantity, is sent for that single line.
            var preparedTicket = new PreparedTicket(args.Ticket, PreparedLine.Only(args.Line, Math.Abs(delta)).AsArray());
            (delta > 0
                 ? factory.CreatePreparation(preparedTicket.AsArray(),
                                             args.Pos,
                                             args.User,
                                             false)
                 : factory.CreateCancellation(preparedTicket, args.Pos, args.User)).Each(Execute);
        }

        public void Notify(TicketsJointEvent args)
        {
            factory.CreateTicketMovedNotification(args.OriginTicket, args.TargetTicket, args.Pos, args.User).Each(Execute);
        }

        /// <summary>
        /// Only PrintException is caught; any other exception propagates and stops the commands
        /// that follow in the sequence.
        /// </summary>
        private void Execute(IKitchenCommand command)
        {
            try
            {
                command.Execute(service);
            }
            catch (PrintException e)
            {
                DomainEvents.Raise(new PrinterFailedEvent(e.Message));
            }
        }
    }
}
