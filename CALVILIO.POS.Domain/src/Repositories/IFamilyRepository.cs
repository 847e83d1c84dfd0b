/*
 * Extends the generic family repository with a list of parent families and with lists of families
 * visible under one parent id or in one POS id.
 */
using System;
using CALVILIO.POS.Domain.Catalogue;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IFamilyRepository : IRepository<Family>
    {
        IList<Family> FindParents();
        IList<Family> FindVisibleChildren(Int32 parentId);
        IList<Family> FindVisibleInPos(Int32 posId);
    }
}
