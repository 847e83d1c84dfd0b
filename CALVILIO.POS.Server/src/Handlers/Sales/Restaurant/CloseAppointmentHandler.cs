/*
 * Closes an appointment by opening a restaurant ticket for its customer and guests, then audits
 * the close. Process loads the appointment, the sending user and terminal, the customer and the
 * sale center named in the request location. It creates a ticket at that location and applies the
 * workplace's service charge. It then sets the buyer with the customer and sale center price
 * lists, and adds table companions priced with the optional guest-fee product. Only after that is
 * the appointment closed and flagged. The response returns the new ticket mapped to a TicketDTO.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class CloseAppointmentHandler : AutoCommitMessageHandler<CloseAppointmentRequest>
    {
        private readonly IAppointmentRepository appointmentRepository;
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly IMapper<Ticket, TicketDTO> mapper;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomerRepository customerRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<TicketLocationDTO, TicketLocation> ticketLocationMapper;

        public CloseAppointmentHandler(IPosRepository posRepository, IUserRepository userRepository, ITicketRepository ticketRepository,
            IMapper<Ticket, TicketDTO> mapper, IAppointmentRepository appointmentRepository, IAuditEventDAO auditory, ICustomerRepository customerRepository,
            ISaleCenterRepository saleCenterRepository, IMapper<TicketLocationDTO, TicketLocation> ticketLocationMapper, IWarehouseRepository warehouseRepository)
        {
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.ticketRepository = ticketRepository;
            this.mapper = mapper;
            this.appointmentRepository = appointmentRepository;
            this.auditory = auditory;
            this.customerRepository = customerRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.ticketLocationMapper = ticketLocationMapper;
            this.warehouseRepository = warehouseRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CloseAppointmentRequest request)
        {
            var appointment = appointmentRepository.FindById(request.AppointmentId);
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            // The customer is reloaded from its repository by the appointment customer's id
            // because its PriceList is needed for SetBuyerCustomer.
            var customer = customerRepository.FindById(appointment.Customer.Id);
            var saleCenter = saleCenterRepository.FindById(request.Location.SaleCenterId);

            // The ticket is created before the appointment is closed, so an exception while
            // building the ticket leaves the close step unrun.
            var ticket = ticketRepository.CreateNewTicket(ticketLocationMapper.Map(request.Location), user, pos);

            ticket.ApplyServiceCharge(AppliedServiceCharge.Create(pos.Workplace.ServiceChargeSettings));
            // The appointment's own customer object is set as buyer. The reloaded customer
            // contributes only its price list, alongside the sale center's price list as the
            // second source.
            ticket.SetBuyerCustomer(appointment.Customer, customer.PriceList, saleCenter.PriceList, true, true);
            // ticket.PriceList is read only after SetBuyerCustomer has run, so the guest fee is
            // priced with whatever list the ticket holds at that point. The warehouse is the one
            // matching this terminal and sale center, and the sale center also supplies the
            // minimum companion amount.
            ticket.SetTableCompanions(appointment.Guests, GetSoldProduct(saleCenter, ticket.PriceList), user, pos, warehouseRepository.FindByPosAndSaleCenter(pos.Id, saleCenter.Id).Id, saleCenter.MinTableCompanionAmount);

            // The appointment is closed and flagged only after the ticket is fully set up.
            appointment.Close(user, pos);
            appointment.Changed();

            auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Appointment_Closed, request)
                .Text(Res.Msg.MSG_APPOINTMENT_CLOSED, appointment.Date, Audit.String(appointment.Customer))
                .Details(Audit.Details(appointment))
            );

            return new CloseAppointmentResponse()
            {
                Ticket = mapper.Map(ticket)
            };
        }

        /// <summary>
        /// Returns Maybe.Empty when the sale center has no GuestFee. Otherwise it builds a standard
        /// SoldProduct from the fee's sale format and its product's name, VAT, preparation options
        /// and print mode. The price is the Main-role price from the given price list, and lot,
        /// size and color are null values.
        /// </summary>
        private static Maybe<SoldProduct> GetSoldProduct(SaleCenter saleCenter, PriceList priceList)
        {
            if (saleCenter.GuestFee == null)
            {
                return Maybe<SoldProduct>.Empty;
            }

            return SoldProduct.Standard(saleCenter.GuestFee.Id, saleCenter.GuestFee.Name, saleCenter.GuestFee.Ratio, saleCenter.GuestFee.Product.Name,
                priceList.GetPrice(saleCenter.GuestFee.Id, SaleFormatRole.Main), saleCenter.GuestFee.Product.Vat.Id, saleCenter.GuestFee.Product.Vat.VatRate,
                saleCenter.GuestFee.Product.Vat.SurchargeRate, saleCenter.GuestFee.Product.PreparationOptions, priceList.Id, saleCenter.GuestFee.Product.PrintMode, SoldLot.Null,
                Size.Null, Color.Null
            );
        }
    }
}
