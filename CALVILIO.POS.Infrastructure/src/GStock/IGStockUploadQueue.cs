/*
 * Queue of stock uploads keyed by workplace and business day. It supports peeking at the next
 * message, deleting by message or id, clearing everything, and listing pending uploads.
 */
using CALVILIO.POS.Bus.GStock.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.GStock
{
    public interface IGStockUploadQueue
    {
        void Enqueue(int workplaceId, DateTime businessDay);

        Maybe<GStockMessageDTO> Peek();

        void Delete(GStockMessageDTO message);

        void Delete(int messageId);

        void ClearAll();

        GStockPendingUploadDTO[] GetAllPendingUploads();
    }
}
