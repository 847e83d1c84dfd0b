/*
 * Stores and reads file attachments for any ICanHaveAttachment key through the unit of work's
 * current NHibernate session. Set passes the key and attachment to Remove, then saves a new
 * AttachmentDBO<T> with the file name and bytes. Get loads the rows matching the key through
 * GetDBOByKey and copies each into an AttachmentDTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Persistence.DBOs;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class NHAttachmentService : IAttachmentService
    {
        public void Set<T>(T key, AttachmentDTO attachment) where T : ICanHaveAttachment
        {
            Remove(key, attachment);
            UnitOfWork.CurrentSession.Save(new AttachmentDBO<T>(key, attachment.FileName, attachment.BinaryData));
        }

        public AttachmentDTO[] Get<T>(T key) where T : ICanHaveAttachment
        {
            return GetDBOByKey(key).Select(x => new AttachmentDTO { FileName = x.FileName, BinaryData = x.BinaryData }).ToArray();
        }

        /// <summary>
        /// DistinctRootEntity collapses repeated root entities in the result, so each matching
        /// attachment appears once.
        /// </summary>
        private static AttachmentDBO<T>[] GetDBOByKey<T>(T key) where T : ICanHaveAttachment
        {
            return UnitOfWork.CurrentSession.CreateCriteria<AttachmentDBO<T>>()
                .Add(Restrictions.Eq("Key", key))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<AttachmentDBO<T>>().ToArray();
        }
    }
}
