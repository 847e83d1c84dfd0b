/*
 * Applies or removes a loyalty Reward on a Ticket for a user id, and submits an Invoice.
 */
namespace CALVILIO.POS.Server.Services;

using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

public interface ILoyaltyService
{
    void Apply(Ticket ticket, Reward reward, int userId);
    void Unapply(Ticket ticket, Reward reward, int userId);
    void Submit(Invoice invoice);
}
