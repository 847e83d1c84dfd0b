/*
 * Size group repository with no logic of its own: Save, Delete, FindById and FindAll each forward
 * to one NHLogicalDeletionRepository<SizeGroup> field.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHSizeGroupRepository : ISizeGroupRepository
    {
        private readonly NHLogicalDeletionRepository<SizeGroup> inner = new NHLogicalDeletionRepository<SizeGroup>();

        public void Save(SizeGroup entity)
        {
            inner.Save(entity);
        }

        /// <summary>
        /// Whether a group is removed or only flagged is decided by the inner repository.
        /// </summary>
        public void Delete(SizeGroup entity)
        {
            inner.Delete(entity);
        }

        public SizeGroup FindById(int id)
        {
            return inner.FindById(id);
        }

        public IList<SizeGroup> FindAll()
        {
            return inner.FindAll();
        }
    }
}
