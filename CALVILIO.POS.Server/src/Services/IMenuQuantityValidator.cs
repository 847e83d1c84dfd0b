/*
 * Checks quantity changes on menus in a ticket, either for an item in a named group, from an old
 * to a new quantity, or for the header line.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services;

public interface IMenuQuantityValidator
{
    void AssertMenuItemQuantityIsValid(Ticket ticket, TicketLine headerLine, string groupName, decimal oldQuantity, decimal newQuantity);
    void AssertMenuHeaderQuantityIsValid(Ticket ticket, TicketLine headerLine, decimal newQuantity);
}
