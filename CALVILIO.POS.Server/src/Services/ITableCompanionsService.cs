/*
 * Sets a ticket's table companions count, which may be null, given the POS and user ids.
 */
namespace CALVILIO.POS.Server.Services;

public interface ITableCompanionsService
{
    void SetTableCompanions(int ticketId, int? tableCompanions, int posId, int userId);
}
