/*
 * Gives the id of the last downloaded discard notification and discards a batch of ticket
 * notifications.
 */
using CALVILIO.POS.Bus.Hub.DTOs;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDiscardTicketNotificationProcessor
    {
        long GetLastDownloadedNotificationId();

        void Discard(IEnumerable<DiscardTicketNotificationDTO> notifications);
    }
}
