/*
 * Resolves a SmartMenu location code to the open ticket at that location. It returns what a
 * scan-and-pay client needs to settle the ticket: its ids, pending amount, a print preview, and
 * the tip and split-payment permissions. The code is resolved using the workplace's global id, and
 * open tickets are then searched by sale center and location name. When no ticket is open, a
 * placeholder response is returned. Otherwise the workplace's Scan&Pay settings supply the payment
 * method and the split-payment flag.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu
{
    public class GetTicketDataFromLocationCodeHandler : AutoCommitMessageHandler<GetTicketDataFromLocationCodeRequest>
    {
        private readonly ISmartMenuLocationCodeProvider provider;
        private readonly ITicketRepository ticketRepository;
        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;

        public GetTicketDataFromLocationCodeHandler(ISmartMenuLocationCodeProvider provider,
                                                    ITicketRepository ticketRepository,
                                                    IPaymentMethodRepository paymentMethodRepository,
                                                    IWorkplaceRepository workplaceRepository, IPrintJobBatchFactory batchFactory, IMapper<PrintPreview, PrintPreviewDTO> previewMapper)
        {
            this.provider = provider;
            this.ticketRepository = ticketRepository;
            this.paymentMethodRepository = paymentMethodRepository;
            this.workplaceRepository = workplaceRepository;
            this.batchFactory = batchFactory;
            this.previewMapper = previewMapper;
        }

        protected override AbstractMessage Process(GetTicketDataFromLocationCodeRequest request)
        {
            // The workplace instance is used twice: to resolve the code and, later, for its
            // SmartMenu payment settings.
            var instance = this.workplaceRepository.Get();
            var location = this.provider.GetLocationFromCode(instance.GlobalId, request.LocationCode);
            IList<Ticket> openedTickets = this.ticketRepository.FindOpenedInLocation(location.SaleCenterId, location.SaleLocationName, false);
            
            // For an empty result, TicketId 0 and Guid.Empty signal that there is no ticket, and
            // PrintPreview, CanSplitPayments and IsEmpty are left unset. This return comes before
            // the Scan&Pay check, so a location with no open ticket gets a normal answer even when
            // Scan&Pay is disabled.
            if (!openedTickets.Any())
                return new GetTicketDataFromLocationCodeResponse
                       {
                           TicketId = 0,
                           TicketGlobalId = Guid.Empty,
                           PendingAmount = decimal.Zero,
                           CanRegisterTip = false,
                       };
           
            // Require fails the request when Scan&Pay is disabled, but only once at least one open
            // ticket exists.
            Check.Require(instance.SmartMenuPaymentSettings.IsScanAndPayEnabled, "Scand&Pay no se encuentra habilitado");
            var paymentMethod = this.paymentMethodRepository.FindById(instance.SmartMenuPaymentSettings.ScanAndPaySettings.PaymentMethodId);
            // When several tickets are open at the location, only the first one in the
            // repository's order is reported.
            var ticket = openedTickets.First();
            // The preview is built with the same factory call as in the shopping-cart handler.
            // First() throws if the batch yields no preview.
            var preview = this.previewMapper.Map(this.batchFactory.Create(ticket.OpenerPos, ticket, true, false).GetPrintPreview().First());
            // CanRegisterTip comes from the Scan&Pay payment method and CanSplitPayments from the
            // Scan&Pay settings, unlike the shopping cart, which never allows splitting.
            return new GetTicketDataFromLocationCodeResponse
                   {
                       TicketId = ticket.Id,
                       TicketGlobalId = ticket.GlobalId,
                       PendingAmount = ticket.PendingAmount,
                       CanRegisterTip = paymentMethod.RegisterTip,
                       CanSplitPayments = instance.SmartMenuPaymentSettings.ScanAndPaySettings.AllowSplitPayments,
                       PrintPreview = preview,
                       IsEmpty = ticket.IsEmpty
                   };
        }
    }
}
