/*
 * Attachment store keyed by any ICanHaveAttachment value: set one attachment, get all for a key,
 * remove one, or remove all for that key.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Domain;

    public interface IAttachmentService
    {
        void Set<T>(T key, AttachmentDTO attachment) where T : ICanHaveAttachment;
        AttachmentDTO[] Get<T>(T key) where T : ICanHaveAttachment;
        void Remove<T>(T key, AttachmentDTO attachmentDTO) where T : ICanHaveAttachment;
        void RemoveAll<T>(T key) where T : ICanHaveAttachment;
    }
}
