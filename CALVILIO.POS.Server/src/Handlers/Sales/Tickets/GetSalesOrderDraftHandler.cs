/*
 * Answers a request for a ticket's sales order draft by reading any saved draft for the ticket id
 * and converting it field by field into a SalesOrderDraftDTO, with the serial number, address and
 * payment method mappers handling the nested values. When no draft is stored, it builds a default
 * DTO instead, prefilling the delivery address from the ticket's customer if there is one. The
 * request is handled through the Process override that AutoCommitMessageHandler calls.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    /// <summary>
    /// Only reads data: both repositories are queried and nothing is written or saved back.
    /// </summary>
    public class GetSalesOrderDraftHandler : AutoCommitMessageHandler<GetSalesOrderDraftRequest>
    {
        private readonly ISalesOrderDraftRepository draftRepository;
        /// <summary>
        /// Used only when a saved draft exists; the default draft gets a fresh, empty
        /// SerialNumberDTO instead.
        /// </summary>
        private readonly IMapper<Domain.Restaurant.SerialNumber, SerialNumberDTO> serialMapper;
        /// <summary>
        /// Used in both branches: on the saved draft's DeliveryAddress, and in the default branch
        /// on the ticket customer's Address.
        /// </summary>
        private readonly IMapper<POS.Common.Restaurant.Address, AddressDTO> addressMapper;
        private readonly ITicketRepository ticketRepository;
        /// <summary>
        /// Called only when the saved draft has a non-null PreferredPaymentMethod, so it never
        /// receives null from this handler.
        /// </summary>
        private readonly IMapper<Domain.Restaurant.PaymentMethod, PaymentMethodDTO> paymentMethodMapper;

        public GetSalesOrderDraftHandler(
            ISalesOrderDraftRepository draftRepository,
            IMapper<Domain.Restaurant.SerialNumber, SerialNumberDTO> serialMapper,
            IMapper<POS.Common.Restaurant.Address, AddressDTO> addressMapper,
            ITicketRepository ticketRepository,
            IMapper<Domain.Restaurant.PaymentMethod, PaymentMethodDTO> paymentMethodMapper)
        {
            this.draftRepository = draftRepository;
            this.serialMapper = serialMapper;
            this.addressMapper = addressMapper;
            this.ticketRepository = ticketRepository;
            this.paymentMethodMapper = paymentMethodMapper;
        }

        /// <summary>
        /// Returns the sales order draft saved for a ticket, or a default draft when none exists
        /// yet.
        /// </summary>
        protected override AbstractMessage Process(GetSalesOrderDraftRequest request)
        {
            // A null result is what selects the default draft below; any non-null draft is copied
            // whatever its contents.
            var found = this.draftRepository.FindByTicketId(request.TicketId);
            // The ticket is loaded even when a draft is found, though only the default branch
            // reads it.
            var ticket = this.ticketRepository.GetForReadOnly(request.TicketId);
            // In the saved-draft branch, DeliveryDate, Notes and Type are copied as they are, and
            // ScheduledPreparation goes into the DTO's SchedulePreparation. A missing payment
            // method becomes an empty PaymentMethodDTO, so PreferredPaymentMethod is never null in
            // either branch. The default branch leaves DeliveryDate unset and uses empty Notes, no
            // scheduled preparation and SalesOrderType.Standard. For example, a ticket with no
            // draft and no customer yields an empty AddressDTO, while one whose customer has an
            // address gets that address mapped.
            return new GetSalesOrderDraftResponse()
                       {
                           Draft =
                               found != null
                                   ? new SalesOrderDraftDTO()
                                         {
                                             DeliveryDate
                                                 =
                                                 found
                                                 .DeliveryDate
                                             , Notes = found
                                                 .Notes
                                             , SerialNumber =
                                                 this
                                                 .serialMapper
                                                 .Map(
                                                 found
                                                 .SerialNumber
                                                 )
                                             , DeliveryAddress
                                                 =
                                                 this
                                                 .addressMapper
                                                 .Map(
                                                 found
                                                 .DeliveryAddress
                                                 )
                                             , SchedulePreparation
                                                 =
                                                 found
                                                 .ScheduledPreparation
                                             , Type = found.Type
                                             , PreferredPaymentMethod
                                                 =
                                                 found
                                                 .PreferredPaymentMethod
                                                 !=
                                                 null
                                                   ? this.paymentMethodMapper.Map(found.PreferredPaymentMethod)
                                                   : new PaymentMethodDTO()
                                         }
                                   : new SalesOrderDraftDTO()
                                         {
                                             Notes = "",
                                             SerialNumber = new SerialNumberDTO(),
                                             DeliveryAddress =
                                                 ticket
                                                 .Customer
                                                 !=
                                                 null
                                                   ? this.
                                                         addressMapper
                                                         .Map(
                                                         ticket
                                                         .Customer
                                                         .Address
                                                         )
                                                   : new AddressDTO
                                                         (),
                                             SchedulePreparation = false,
                                             Type = POS.Common.Ordering.SalesOrderType.Standard,
                                             PreferredPaymentMethod = new PaymentMethodDTO()
                                         }
                       };
        }
    }
}
