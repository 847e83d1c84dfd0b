/*
 * Remote loyalty calls: get a member by string id, and submit an Invoice.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Services;

public interface ILoyaltyAPI
{
    LoyaltyProgramMemberDTO GetMember(string memberId);
    LoyaltyInvoiceSubmitResult Submit(Invoice invoice);
}
