/*
 * Stores requests to discard tickets by workplace and global id, and extracts them for a workplace
 * after a given message id.
 */
using CALVILIO.POS.Bus.Hub.DTOs;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDiscardTicketNotifications
    {
        void Add(int workplaceId, Guid ticketGlobalId);

        IEnumerable<DiscardTicketNotificationDTO> Extract(int workplaceId, long lastDownloadedMessageId);
    }
}
