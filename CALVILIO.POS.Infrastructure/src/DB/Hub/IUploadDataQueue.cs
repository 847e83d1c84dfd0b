/*
 * Queue of typed XML upload messages. Peek returns the head message when there is one, Dequeue
 * removes a message by its id, and GetLength counts pending messages.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IUploadDataQueue
    {
        Maybe<UploadMessageDTO> Peek();

        void Dequeue(long id);

        void Enqueue(string type, string xmlContent);

        int GetLength();
    }
}
