/*
 * Keeps coupon records in step with tickets and documents. Creating an invoice or delivery note
 * asks the coupon factory for coupons per line, saves them and prints them on the POS coupon
 * printer. Refunds and cancellations mark coupons created by the affected lines as refunded and
 * release coupons those lines consumed. Line additions, quantity changes, removals and
 * cancellations consume or release the coupon named by the line's ConsumedCouponCode. Joins and
 * reopens reassign consumed coupons to the lines now carrying their code. Coupons are found either
 * by creating line GlobalId or by code.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class CouponListener : IDomainEventListener<InvoiceCreatedEvent>,
        IDomainEventListener<DeliveryNoteCreatedEvent>,
        IDomainEventListener<DeliveryNoteCancelledEvent>,
        IDomainEventListener<TicketLineAddedEvent>,
        IDomainEventListener<TicketLinesRemovedEvent>,
        IDomainEventListener<TicketLinesCancelledEvent>,
        IDomainEventListener<SalesOrderCancelledEvent>,
        IDomainEventListener<TicketCancelledEvent>,
        IDomainEventListener<TicketsJointEvent>, IDomainEventListener<SalesOrderDeletedEvent>,
        IDomainEventListener<SalesOrderReopenedEvent>, IDomainEventListener<DeliveryNoteReopenedEvent>,
        IDomainEventListener<InvoiceReopenedEvent>, IDomainEventListener<TicketLineQuantityChangedEvent>
    {
        private readonly ICouponPrintingService service;
        private readonly ICompanyRepository companyRepository;
        private readonly ICouponRepository couponRepository;
        private readonly IUserRepository userRepository;
        private readonly ICouponFactory couponFactory;

        public CouponListener(ICouponPrintingService service, IUserRepository userRepository, ICouponFactory couponFactory, ICouponRepository couponRepository, ICompanyRepository companyRepository)
        {
            this.service = service;
            this.userRepository = userRepository;
            this.couponFactory = couponFactory;
            this.couponRepository = couponRepository;
            this.companyRepository = companyRepository;
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            if (args.Profile == DomainEventProfile.IntegrationServices)
            {
                return;
            }

            // Invoices built from delivery notes produce no coupons here; coupons for note lines
            // are printed by the DeliveryNoteCreatedEvent handler.
            if (args.Invoice.ContentType == InvoiceContentType.DeliveryNotes)
            {
                return;
            }

            if (args.Invoice.Type.IsRefund())
            {
                HandleRefund(args.Invoice);
                return;
            }

            HandleInvoice(args.OriginPos, args.Invoice, args.OriginalInvoice);
        }

        /// <summary>
        /// With a previous basic invoice, nothing is printed. Its lines' coupons are un-refunded,
        /// and consumed coupons are moved onto the new invoice's lines. Without one, every line of
        /// the new invoice goes through PrintCoupon.
        /// </summary>
        private void HandleInvoice(PosBase pos, Invoice createdInvoice, Invoice previousBasicInvoice)
        {
            if (previousBasicInvoice != null)
            {
                //Re hidrata las lineas de la factura básica que fueron "refundeadas" cuando se cobró la parcial
                //y afecta las lineas de la factura nueva.
                previousBasicInvoice
                    .Items
                    .SelectMany(x => x.Lines)
                    .Each(UnRefundCoupons);

                createdInvoice
                    .Items
                    .SelectMany(x => x.Lines)
                    .Each(ReasignConsumedCouponLines);

                return;
            }

            //Cuando se crea una factura inmediatamente despues del cobro de una parcial, no se imprime
            //el cupon de la parcial dos veces
            createdInvoice
                .Items
                .SelectMany(x => x.Lines)
                .Each(line => { PrintCoupon(line, pos, createdInvoice.SerialNumber); });
        }

        /// <summary>
        /// Refund invoices without a related invoice change no coupons.
        /// </summary>
        private void HandleRefund(Invoice invoice)
        {
            if (invoice.RelatedInvoice == null)
            {
                return;
            }

            // Materialised to an array because the lines are enumerated twice below, refunding
            // created coupons before releasing consumed ones.
            var lines =  invoice
                .RelatedInvoice
                .Items
                .SelectMany(x => x.Lines)
                .ToArray();

            lines.Each(RefundCoupons);
            lines.Each(UnConsumeCoupons);
        }

        /// <summary>
        /// Unlike the invoice path, every ticket line of the note is printed, with no content-type
        /// or refund branch.
        /// </summary>
        public void Notify(DeliveryNoteCreatedEvent args)
        {
            if (args.Profile == DomainEventProfile.IntegrationServices)
            {
                return;
            }

            args.DeliveryNote.Ticket
                .Lines
                .Each(line => PrintCoupon(line, args.OriginPos, args.DeliveryNote.SerialNumber));
        }

        private void RefundCoupons(TicketLine line)
        {
            couponRepository.GetAllCreatedByLineId(line.GlobalId).Each(c => c.Refund());
        }

        private void UnConsumeCoupons(TicketLine line)
        {
            var couponCode = line.ConsumedCouponCode;

            if (string.IsNullOrEmpty(couponCode))
            {
                return;
            }

            // The coupon found by code is used directly, with no null check.
            var coupon = couponRepository.FindByCode(couponCode);
            coupon.UnConsume();
        }

        private void UnRefundCoupons(TicketLine line)
        {
            couponRepository.GetAllCreatedByLineId(line.GlobalId).Each(c => c.UnRefund());
        }

        private void ReasignConsumedCouponLines(TicketLine line)
        {
            if (string.IsNullOrEmpty(line.ConsumedCouponCode))
            {
                return;
            }

            var coupon = couponRepository.FindByCode(line.ConsumedCouponCode);
            couponRepository.Reasing(coupon, line.GlobalId);
        }

        /// <summary>
        /// The user and company are loaded for every line even when the factory yields no coupons.
        /// All coupons of the line are saved before any is printed, so a printing failure leaves
        /// them stored. Each print uses the document's serial number as text.
        /// </summary>
        private void PrintCoupon(TicketLine line, PosBase pos, SerialNumber serialNumber)
        {
            var user = userRepository.FindById(line.UserId);
            var company = companyRepository.Get();
            var coupons = couponFactory.CreateFor(line).ToArray();
            coupons.Each(coupon => couponRepository.Save(coupon));
            coupons.Each(coupon =>
                             service.PrintCoupon(
                                                 new CouponPrintData(company, user, pos, serialNumber.ToString(),
                                                                     coupon), pos.CouponPrinter));
        }

        /// <summary>
        /// No profile check here, so IntegrationServices cancellations also refund and release
        /// coupons.
        /// </summary>
        public void Notify(DeliveryNoteCancelledEvent args)
        {
            args.OriginalNote.Ticket.Lines.Each(RefundCoupons);
            args.OriginalNote.Ticket.Lines.Each(UnConsumeCoupons);
        }

        public void Notify(TicketLineAddedEvent args)
        {
            // Lines moved in from another ticket keep their coupon state; joins are handled by the
            // TicketsJointEvent handler.
            if (args.IsLineFromOtherTicket)
            {
                return;
            }
            ConsumeOrUnConsume(args.TicketLine, args.Ticket.BusinessDay);
        }

        public void Notify(TicketLineQuantityChangedEvent args)
        {
            ConsumeOrUnConsume(args.Line, args.Ticket.BusinessDay);
        }

        /// <summary>
        /// A positive quantity consumes the coupon for this line on the ticket's business day, and
        /// zero or less releases it. Example: a quantity change from 2 to 0 calls UnConsume, and a
        /// later change from 0 to 1 calls Consume again with the same GlobalId.
        /// </summary>
        private void ConsumeOrUnConsume(TicketLine line, System.DateTime businessDay)
        {
            var couponCode = line.ConsumedCouponCode;

            if (string.IsNullOrEmpty(couponCode))
            {
                return;
            }

            var coupon = couponRepository.FindByCode(couponCode);

            if (line.Quantity > 0)
            {
                coupon.Consume(line.GlobalId, businessDay);
            }
            else
            {
                coupon.UnConsume();
            }
        }

        public void Notify(TicketLinesRemovedEvent args)
        {
            args.RemovedLines.Each(UnConsumeCoupons);
        }

        public void Notify(TicketLinesCancelledEvent args)
        {
            args.CancelledLines.Each(UnConsumeCoupons);
        }

        public void Notify(SalesOrderCancelledEvent args)
        {
            args.SalesOrder.Ticket.Lines.Each(UnConsumeCoupons);
        }

        public void Notify(TicketCancelledEvent args)
        {
            args.Ticket.Lines.Each(UnConsumeCoupons);
        }

        public void Notify(TicketsJointEvent args)
        {
            // Only target lines are touched, so a coupon consumed by a moved line is pointed at
            // that line's GlobalId in the target ticket.
            args.TargetTicket.Lines.Each(ReasignConsumedCouponLines);
        }

        public void Notify(SalesOrderReopenedEvent args)
        {
            args.DraftOrder.Ticket.Lines.Each(ReasignConsumedCouponLines);
        }

        public void Notify(SalesOrderDeletedEvent args)
        {
            args.SalesOrder.Ticket.Lines.Each(UnConsumeCoupons);
        }

        public void Notify(DeliveryNoteReopenedEvent args)
        {
            args.Draft.Ticket.Lines.Each(ReasignConsumedCouponLines);
        }

        public void Notify(InvoiceReopenedEvent args)
        {
            args.ReopenedTicket.Lines.Each(ReasignConsumedCouponLines);
        }
    }
}
