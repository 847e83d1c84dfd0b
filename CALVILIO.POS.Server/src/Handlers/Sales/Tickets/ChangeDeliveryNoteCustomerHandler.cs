/*
 * Reassigns the customer of an existing delivery note and records an audit entry. The note is
 * loaded by its id, and the stored customer is loaded by the id carried in the request's customer
 * DTO. The DTO itself is mapped to the buyer data kept on the note.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeDeliveryNoteCustomerHandler
        : AutoCommitMessageHandler<ChangeDeliveryNoteCustomerRequest>
    {
        private readonly IDeliveryNoteRepository noteRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> mapper;

        public ChangeDeliveryNoteCustomerHandler(
            IDeliveryNoteRepository noteRepository,
            ICustomerRepository customerRepository,
            IAuditEventDAO auditory,
            IMapper<BuyerCustomerDTO, BuyerCustomer> mapper)
        {
            this.noteRepository = noteRepository;
            this.customerRepository = customerRepository;
            this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(ChangeDeliveryNoteCustomerRequest request)
        {
            var note = this.noteRepository.FindById(request.DeliveryNoteId);
            var customer = this.customerRepository.FindById(request.Customer.Id);
            var buyer = this.mapper.Map(request.Customer);

            // The customer's price list is passed wrapped as a maybe value, alongside the ticket's
            // current price list. ChangeCustomer therefore receives both the customer's list,
            // which may be absent, and the list already in force.
            note.ChangeCustomer(buyer, customer.PriceList.ToMaybe(), note.Ticket.PriceList);

            // Registered after the change, so the audit text and details describe the note's new
            // customer. The event is keyed by the ticket's global id.
            this.auditory.Register(
                Services.Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_ChangeCustomer, request, note.Ticket.GlobalId)
                    .Text(Res.Msg.MSG_DELIVERY_NOTE_CUSTOMER_CHANGED, Audit.String(note), Audit.String(note.Customer))
                    .Details(Audit.Details(note.Customer))
            );

            return new ChangeDeliveryNoteCustomerResponse();
        }
    }
}
