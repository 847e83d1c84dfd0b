/*
 * Manages DigitalMenuItemTextualInfo rows keyed by an ItemType string and an ItemId, where
 * ItemType is the CLR name of the generic argument T. Bulk lookups split the ids with
 * Partition(500) and handle each chunk separately. For each chunk, a raw SQL query finds the
 * matching info Ids, and QueryOver then loads those entities; the results of all chunks are
 * concatenated.
 */
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHDigitalMenuItemTextualInfoRepository : IDigitalMenuItemTextualInfoRepository
    {
        public void Save(DigitalMenuItemTextualInfo info)
        {
            UnitOfWork.CurrentSession.Save(info);
        }

        public void DeleteBy<T>(T item) where T : IDigitalMenuItem
        {
            // The type name comes from typeof(T), so the generic argument at the call site decides
            // which ItemType rows are deleted, not the runtime type of item.
            string itemType = typeof(T).Name;

            UnitOfWork.CurrentSession
                      .CreateSQLQuery("delete from DigitalMenuItemTextualInfo where ItemType = '{0}' and ItemId = :itemId".F(itemType))
                      .SetParameter("itemId", item.Id)
                      .ExecuteUpdate();
        }

        public DigitalMenuItemTextualInfo FindBy(IDigitalMenuItem item)
        {
            // An item with Id 0 has not been saved, so it cannot have stored info; the method
            // returns null without querying.
            if (item.Id == 0)
            {
                return null;
            }

            return UnitOfWork.CurrentSession.QueryOver<DigitalMenuItemTextualInfo>()
                .Where(x => x.Item == item)
                .SingleOrDefault();
        }
        public IList<DigitalMenuItemTextualInfo> FindAllBy<T>(int[] ids)
            where T : IDigitalMenuItem
        {
            return ids
                .Partition(500)
                .SelectMany(idsPartition => FindAllByItemType(idsPartition.ToArray(), typeof(T).Name))
                .ToArray();
        }


        private IList<DigitalMenuItemTextualInfo> FindAllByItemType(int[] itemIds, string itemName)
        {
            // An empty chunk returns an empty result without touching the database.
            if (!itemIds.Any())
            {
                return new DigitalMenuItemTextualInfo[] { };
            }
           
            int[] extraInfoIds = UnitOfWork.CurrentSession
               .CreateSQLQuery("select Id from DigitalMenuItemTextualInfo where ItemType = '{0}' and ItemId in (:itemIds)".F(itemName))
               .SetParameterList("itemIds", itemIds)
               .List<int>().ToArray();

            // When no row matched, the method returns early, so the entity query never runs with
            // an empty IsIn list.
            if (!extraInfoIds.Any())
            {
                return new DigitalMenuItemTextualInfo[] { };
            }

            return UnitOfWork.CurrentSession.QueryOver<DigitalMenuItemTextualInfo>()
                .Where(x => x.Id.IsIn(extraInfoIds))
                .List();
        }
    }
}
