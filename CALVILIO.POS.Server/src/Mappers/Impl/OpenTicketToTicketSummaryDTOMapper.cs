/*
 * Converts an open ticket into its summary DTO by copying its fields, with two derived values:
 * IsInUse is always set to true, and the table payment reference is computed from the ticket Id by
 * the AsTablePaymentReference extension.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class OpenTicketToTicketSummaryDTOMapper : IMapper<OpenTicket, TicketSummaryDTO>
    {
        public TicketSummaryDTO Map(OpenTicket source)
        {
            // A null customer fiscal name becomes an empty string, so consumers of the summary get
            // a non-null value.
            return new TicketSummaryDTO
            {
               Id = source.Id,
               SaleCenterId = source.SaleCenterId,
               SaleCenterName = source.SaleCenterName,
               SaleLocationName = source.SaleLocationName,
               CreationDate = source.CreationDate,
               OpenerUser = source.OpenerUser,
               CurrentUser = source.CurrentUser,
               BlockerPos = source.BlockerPos,
               NetAmount = source.NetAmount,
               TableCompanions = source.TableCompanions,
               CustomerFiscalName = source.CustomerFiscalName ?? string.Empty,
               IsInUse = true,
               FriendlyName = source.FriendlyName,
               TablePaymentReference = source.Id.AsTablePaymentReference(),
               HasPrepayments = source.HasPrepayments,
               PendingAmount = source.PendingAmount,
            };
        }
    }
}
