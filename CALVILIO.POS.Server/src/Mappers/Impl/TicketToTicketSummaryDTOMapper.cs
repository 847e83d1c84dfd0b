/*
 * Builds the summary DTO for a restaurant ticket, mostly by copying fields from the ticket, its
 * location, its users and its amount. It also looks up the ticket's sale center through the
 * repository. That sale center, the audit event DAO and the ticket's GlobalId go to
 * RestaurantStatusService.IsInactive, which produces the IsInactive flag.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class TicketToTicketSummaryDTOMapper : IMapper<Domain.Ordering.Ticket, TicketSummaryDTO> {
    private readonly CALVILIO.POS.Server.Services.IAuditEventDAO auditEventDAO;
    private readonly ISaleCenterRepository saleCenterRepository;

    public TicketToTicketSummaryDTOMapper(CALVILIO.POS.Server.Services.IAuditEventDAO auditEventDAO, ISaleCenterRepository saleCenterRepository) {
        this.auditEventDAO = auditEventDAO;
        this.saleCenterRepository = saleCenterRepository;
    }

    public TicketSummaryDTO Map(Domain.Ordering.Ticket source) {
        // The sale center loaded here is used only for the inactivity check. The sale center and
        // location names come from the ticket's own Location instead.
        var saleCenter = saleCenterRepository.FindById(source.SaleCenterId);
        // CustomerFiscalName falls back to an empty string when the ticket has no customer.
        // HasPrepayments is true as soon as Payments holds at least one entry.
        return new() {
            Id = source.Id,
            TablePaymentReference = source.Id.AsTablePaymentReference(),
            SaleCenterId = source.SaleCenterId,
            SaleCenterName = source.Location.SaleCenterName,
            SaleLocationName = source.Location.SaleLocationName,
            CreationDate = source.CreationDate,
            OpenerUser = source.OpenerUser.Name,
            CurrentUser = source.CurrentUser.Name,
            BlockerPos = source.BlockerPos.Name,
            NetAmount = source.Amount.Net,
            TableCompanions = source.TableCompanions,
            CustomerFiscalName = source.Customer != null ? source.Customer.FiscalName : string.Empty,
            IsInUse = source.IsInUse,
            FriendlyName = source.FriendlyName,
            AskForTableCompanions = source.Location.AskForTableCompanions,
            AskForFriendlyName = source.Location.AskForFriendlyName,
            GlobalId = source.GlobalId,
            PendingAmount = source.PendingAmount,
            PreparationNumber = source.PreparationNumber,
            HasPrepayments = source.Payments.Any(),
            IsInactive = CALVILIO.POS.Server.Services.Impl.RestaurantStatusService.IsInactive(saleCenter, auditEventDAO, source.GlobalId)
        };
    }
}
