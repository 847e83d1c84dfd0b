/*
 * Stores the display order of catalogue items under string keys built from an id, such as
 * "Family_7". Single-item priorities go through raw SQL into IndexedGroup and IndexItem. Whole
 * lists are read and replaced through an NHRepository of DisplayOrderGroupDBO, matched on its Key.
 * Each Set*Priority method builds the key, makes sure an IndexedGroup row with that KeyName
 * exists, then updates or inserts the IndexItem row for an entity type name and id. Get and Set
 * both go through FindByKey, which returns a new, unsaved, empty group when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using NHibernate.Criterion;
using CALVILIO.POS.Persistence.DBOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHDisplayOrderDAO :
        IDisplayOrderDAO
	{
		/// <summary>
		/// Get, Set and FindByKey share this repository for the DisplayOrderGroupDBO list path.
		/// </summary>
		private readonly NHRepository<DisplayOrderGroupDBO> innerRepository = new NHRepository<DisplayOrderGroupDBO>();
		/// <summary>
		/// Builds the key for a POS group's top-level items, for example posGroupId 3 gives
		/// "ProductGroups_3".
		/// </summary>
		public string KeyForProductGroups(int posGroupId)
		{
			return string.Format("ProductGroups_{0}", posGroupId);
		}

		public string KeyForFamily(int familyId)
		{
			return string.Format("Family_{0}", familyId);
		}

        public string KeyForCategory(int categoryId)
        {
            return string.Format("Category_{0}", categoryId);
        }

        public IList<DisplayOrderDTO> Get(string key)
        {
            return this.FindByKey(key).Items;
        }

        /// <summary>
        /// A product's priority is stored in its family's group under type name "Product". Family
        /// 7, product 42 and priority 5 give an IndexItem row in group "Family_7" with
        /// EntityTypeName "Product", EntityId 42 and IndexedItemIndex 5.
        /// </summary>
        public void SetProductPriority(Family family, ProductBase product, int priority)
        {
            string key = KeyForFamily(family.Id);
            this.EnsureExistsIndexedGroup(key);
            InsertOrUpdatePriority(key, "Product", product.Id, priority);
        }

        /// <summary>
        /// Families and direct-sale products share the ProductGroups key of a POS group, and only
        /// EntityTypeName tells them apart.
        /// </summary>
        public void SetFamilyPriority(int posGroupId, Family family, int priority)
        {
			string key = KeyForProductGroups(posGroupId);
			this.EnsureExistsIndexedGroup(key);
            InsertOrUpdatePriority(key, "Family", family.Id, priority);
        }

        public void SetProductForDirectSalePriority(int posGroupId, ProductBase product, int priority) {
			string key = KeyForProductGroups(posGroupId);
			this.EnsureExistsIndexedGroup(key);
            InsertOrUpdatePriority(key, "ProductForDirectSale", product.Id, priority);
        }

        /// <summary>
        /// Tries an update first; a count of 0 means this group has no row for the type and id, so
        /// one is inserted. The insert takes the group Id from the KeyName, so with no IndexedGroup
        /// row it adds nothing, and callers run EnsureExistsIndexedGroup first.
        /// </summary>
        private static void InsertOrUpdatePriority(string key, string entityTypeName, int entityId, int priority)
        {
            //UPDATE
            var updated =
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
				update IndexItem 
				set IndexedItemIndex = :priority 
				where EntityTypeName = :typeName 
				  and EntityId = :id
				  and IndexedGroupId = (select Id from IndexedGroup where KeyName = :productGroupsKey)")
				.SetParameter("priority", priority)
				.SetParameter("typeName", entityTypeName)
				.SetParameter("id", entityId)
				.SetParameter("productGroupsKey", key)
				.ExecuteUpdate();

            //INSERT
            if( updated == 0 )
            {
                // Inserts one row for each IndexedGroup row whose KeyName matches the key.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
				insert into IndexItem(IndexedGroupId, EntityTypeName, EntityId, IndexedItemIndex) 
				select Id, :typeName, :id, :priority 
				from IndexedGroup 
				where KeyName = :productGroupsKey")
                .SetParameter( "priority", priority )
                .SetParameter( "id", entityId )
                .SetParameter( "typeName", entityTypeName )
                .SetParameter( "productGroupsKey", key )
                .ExecuteUpdate();
            }
        }

        private void EnsureExistsIndexedGroup(string key)
        {
			// The count comes back as an untyped object whose numeric type depends on the database
			// driver, so Convert.ToInt32 normalises it before the comparison with 0.
			if (Convert.ToInt32(UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from IndexedGroup where KeyName = :keyName")
				.SetParameter("keyName", key).UniqueResult()) == 0)
			{
				InsertIndexedGroup(key);
			}
        }

        /// <summary>
        /// Virtual so a subclass can change how the group row is created.
        /// </summary>
        protected virtual void InsertIndexedGroup(string key) {
            UnitOfWork.CurrentSession.CreateSQLQuery( "insert into IndexedGroup(KeyName) values(:keyName)" )
                .SetParameter( "keyName", key )
                .ExecuteUpdate();
        }

        public IEnumerable<DisplayOrderDTO> GetProductGroupsItems(int posGroupId) {
            return this.Get(KeyForProductGroups(posGroupId));
        }

        public void SetProductGroupsItems(int posGroupId, IEnumerable<DisplayOrderDTO> productGroups) {
            this.Set(KeyForProductGroups(posGroupId), productGroups);
        }

        public IEnumerable<DisplayOrderDTO> GetFamilyItems(int familyId) {
            return this.Get(KeyForFamily(familyId));
        }

        public void SetFamilyItems(int familyId, IEnumerable<DisplayOrderDTO> products) {
            this.Set(KeyForFamily(familyId), products);
        }

        public IEnumerable<DisplayOrderDTO> GetCategoryItems(int categoryId) {
            return this.Get(KeyForCategory(categoryId));
        }

        public void SetCategoryItems(int categoryId, IEnumerable<DisplayOrderDTO> products) {
            this.Set(KeyForCategory(categoryId), products);
        }

        /// <summary>
        /// Replaces the whole list: existing items are cleared, the given ones are added in
        /// enumeration order, then saved. An empty sequence saves an empty list. For an unknown
        /// key, the new group from FindByKey is what gets saved.
        /// </summary>
        public void Set(string key, IEnumerable<DisplayOrderDTO> indexes) {
            DisplayOrderGroupDBO dbo = this.FindByKey(key);
            dbo.Items.Clear();
            foreach (var item in indexes) {
                dbo.Items.Add(item);
            }
           
            innerRepository.Save(dbo);
        }

        private DisplayOrderGroupDBO FindByKey(string key) {
            var dbos = innerRepository.FindByCriteria(DetachedCriteria.For<DisplayOrderGroupDBO>()
                .Add(Restrictions.Eq("Key", key)));

            // If several groups match, the first is used. With no match, the caller gets a fresh
            // group holding the key and an empty list.
            return dbos.Count > 0 ? dbos[0] : new DisplayOrderGroupDBO(key, new List<DisplayOrderDTO>());
        }
	}
}
