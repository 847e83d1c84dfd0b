/*
 * Copies balance report options into the DTO one property at a time, pairing properties by name
 * with no conversion or defaulting.
 */
using System.Diagnostics.CodeAnalysis;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class BalanceReportOptionsToBalanceReportOptionsDTOMapper : IMapper<BalanceReportOptions, BalanceReportOptionsDTO>
{
    public BalanceReportOptionsDTO Map([DisallowNull] BalanceReportOptions source)
    {
        // A property that exists on both types but is not listed here keeps the DTO's default
        // value. So any option added to BalanceReportOptions also needs a line here, or it will
        // not reach the DTO.
        return new BalanceReportOptionsDTO
        {
            IncludeProductSales = source.IncludeProductSales,
	        IncludeUserSales = source.IncludeUserSales,
	        IncludeFamilySales = source.IncludeFamilySales,
	        IncludeTableCompanionsSummary = source.IncludeTableCompanionsSummary,
	        IncludeDiscrepancyAmount = source.IncludeDiscrepancyAmount,
	        IncludeInvitationsByUser = source.IncludeInvitationsByUser,
	        IncludeSaleCenterSales = source.IncludeSaleCenterSales,
	        IncludeCancellationsByUser = source.IncludeCancellationsByUser,
	        IncludeProductReturns = source.IncludeProductReturns,
	        IncludeUserPayments = source.IncludeUserPayments,
	        IncludeVerificationCode = source.IncludeVerificationCode,
	        IncludePaymentTips = source.IncludePaymentTips,
	        IncludePendingOperations = source.IncludePendingOperations,
	        UseDeliveryNoteData = source.UseDeliveryNoteData,
	        IncludeDeliveryPersonsStatus = source.IncludeDeliveryPersonsStatus
        };
    }
}
