/*
 * Turns POS reservation events into calls on IOnlineReservationsAPI and updates on the
 * OnlineReservation objects. NotifyCreation and NotifyClose run on the caller's thread and make
 * the API call first, so if it throws the reservation is not marked. The other notifications queue
 * the API call on the thread pool, return at once and only log failures. A walk-in that the API
 * answers with a code is saved as a new reservation in its own unit of work on the pool thread.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;
using log4net;
using System;
using System.Linq;
using System.Threading;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class OnlineReservationService : IOnlineReservationService
    {
        private readonly ILog log;

        private readonly IOnlineReservationRepository reservationRepository;

        private readonly IInvoiceRepository invoiceRepository;

        private readonly IDeliveryNoteRepository noteRepository;

        private readonly IOnlineReservationsAPI api;


        public OnlineReservationService(IInvoiceRepository invoiceRepository, IDeliveryNoteRepository noteRepository, IOnlineReservationsAPI api, ILog log, IOnlineReservationRepository reservationRepository)
        {
            this.invoiceRepository = invoiceRepository;
            this.noteRepository = noteRepository;
            this.api = api;
            this.log = log;
            this.reservationRepository = reservationRepository;
        }


        #region IOnlineReservationService Members

        public void NotifyCreation(OnlineReservation reservation)
        {
            this.api.SetSeated(reservation.Code);
            reservation.NotifyCreation();
        }

        /// <summary>
        /// An invoice for the ticket takes precedence; the delivery note is looked up only when
        /// there is none, and its serial number and payments are sent instead. Check.Assert fails
        /// when neither exists, before any API call.
        /// </summary>
        public void NotifyClose(OnlineReservation reservation)
        {
            Domain.Documents.Invoice invoice = this.invoiceRepository.FindByTicketId(reservation.Ticket.Id);
            if (invoice != null)
            {
                this.api.SetTicket(invoice.SerialNumber.ToString(), reservation, invoice.Payments.ToArray());
                reservation.NotifyClose();
                return;
            }
            Domain.Documents.DeliveryNote deliveryNote = this.noteRepository.FindByTicketId(reservation.Ticket.Id);
            Check.Assert(deliveryNote != null, "No se puede cerrar una reserva que no está asociada a una factura o a un albarán.");
            this.api.SetTicket(deliveryNote.SerialNumber.ToString(), reservation, deliveryNote.Payments.ToArray());
            reservation.NotifyClose();
        }





        #endregion

        public void NotifyWalkInAsync(Domain.Ordering.Ticket ticket)
        {
            // These values are read on the caller's thread before queuing, so the background call
            // sends what the ticket held at this moment.
            string creationTime = ticket.CreationDate.Value.ToString("HH:mm");
            string locationName = ticket.Location.SaleLocationName;
            int companions = ticket.TableCompanions.Value;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // Apply runs the callback only when a code comes back; with an empty result no
                    // walk-in is saved.
                    this.api.SetOcuppied(locationName, companions, creationTime).Apply(delegate (string code)
                    {
                        this.SaveWalkIn(code, ticket);
                    });
                }
                catch (Exception e)
                {
                    // Failures of the API call and of SaveWalkIn both end here, logged and not
                    // rethrown.
                    this.log.Warn("No ha sido posible notificar al sistema de reservas externo del WALK IN: Mesa: {0}, Fecha: {1}, Comensales: {2}".F(locationName, creationTime, companions), e);
                }
            });
        }

        public void NotifyMovementAsync(OnlineReservation reservation, Domain.Ordering.TicketLocation targetLocation)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    this.api.MoveReservation(reservation.Code, targetLocation.SaleLocationName);
                }
                catch (Exception e)
                {
                    this.log.Warn("No ha sido posible notificar al sistema de reservas externo del movimiento: Reserva: {0}, Ubicación objetivo: {1}".F(reservation.Code, targetLocation.SaleLocationName), e);
                }
            });
        }

        public void NotifyWalkInCancellationAsync(OnlineReservation reservation)
        {
            // Checked on the caller's thread, so the wrong kind of reservation fails before
            // anything is queued.
            Check.Ensure(reservation.IsWalkIn, "No se debería intentar cancelar reservas que no sean WalkIn");
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    this.api.Cancel(reservation.Code);
                }
                catch (Exception e)
                {
                    this.log.Warn("No ha sido posible cancelar el Walkin en el sistema de reservas. WalkIn: {0}".F(reservation.Code), e);
                }
            });
        }

        public void NotifyRemovalAsync(OnlineReservation reservation)
        {
            // The reverse check: only non-walk-in reservations are unseated, while walk-ins go
            // through NotifyWalkInCancellationAsync.
            Check.Ensure(!reservation.IsWalkIn, "Los walkin no se desasignan, hay que cancelarlos");
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    this.api.UndoSetSeated(reservation.Code);
                }
                catch (Exception e)
                {
                    this.log.Warn("No ha sido deshacer el sentado en el sistema de reservas. Reserva: {0}".F(reservation.Code), e);
                }
            });
        }

        /// <summary>
        /// Runs on a pool thread, so it opens its own unit of work and transaction; the reservation
        /// is marked created before it is added, and the transaction is committed after the add.
        /// </summary>
        private void SaveWalkIn(string code, Domain.Ordering.Ticket ticket)
        {
            using (UnitOfWork.Start())
            {
                using (IGenericTransaction genericTransaction = UnitOfWork.Current.BeginTransaction())
                {
                    OnlineReservation onlineReservation = OnlineReservation.WalkIn(code, ticket);
                    onlineReservation.NotifyCreation();
                    this.reservationRepository.Add(onlineReservation);
                    genericTransaction.Commit();
                }
            }
        }
    }
}
