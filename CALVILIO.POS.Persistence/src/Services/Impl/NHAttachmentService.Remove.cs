using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class NHAttachmentService
    {
        /// <summary>
        /// Deletes the key's attachments stored under the file name of the given one, so Set
        /// replaces a file of the same name.
        /// </summary>
        public void Remove<T>(T key, AttachmentDTO attachmentDTO) where T : ICanHaveAttachment
        {
            foreach (var dbo in GetDBOByKey(key).Where(x => x.FileName == attachmentDTO.FileName))
            {
                UnitOfWork.CurrentSession.Delete(dbo);
            }
        }

        /// <summary>
        /// Deletes every attachment of the key, as when the owning document is deleted.
        /// </summary>
        public void RemoveAll<T>(T key) where T : ICanHaveAttachment
        {
            foreach (var dbo in GetDBOByKey(key))
            {
                UnitOfWork.CurrentSession.Delete(dbo);
            }
        }
    }
}
