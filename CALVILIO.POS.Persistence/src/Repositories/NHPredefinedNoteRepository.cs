/*
 * Serves predefined notes for the POS and the digital menu on top of a logical-deletion
 * repository. FindById, FindAll and the digital menu query pass each note through
 * ClearNonExistantGroups, which drops groups flagged as deleted from the note. FindForSaleFormat
 * returns its notes without that step.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate.Criterion;
using NHibernate;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHPredefinedNoteRepository : IPredefinedNoteRepository
	{
		private readonly NHLogicalDeletionRepository<PredefinedNote> innerRepository = new NHLogicalDeletionRepository<PredefinedNote>();

		#region IPredefinedNoteRepository Members

        /// <summary>
        /// Alters the given note in place and returns the same instance, so a null from a lookup
        /// passes through as null. Only groups whose IsDeleted is true are removed.
        /// </summary>
        private static PredefinedNote ClearNonExistantGroups(PredefinedNote note)
        {
            if (note == null)
                return null;

            //Me quedo con los grupos eliminados.
            var deletedIds = note.ValidGroups.Where(x => x.IsDeleted);

            //Los quito de la nota.
            note.RemoveGroups(deletedIds);

            //Devuelvo.
            return note;
        }

        /// <summary>
        /// Works in two queries. The SQL picks undeleted notes that are valid for all groups, or
        /// that are linked through PredefinedNotesGroups to the sale format's product family or to
        /// any category of that product; the union keeps each id once. The second query loads those
        /// notes and keeps the ones with ShowInPos set.
        /// </summary>
        public PredefinedNote[] FindForSaleFormat(int saleFormatId)
		{
			//Me traigo los Ids de las notas filtrando de primera los que no aplican (no son del formato).
			int[] noteIds = UnitOfWork.CurrentSession
				.CreateSQLQuery(@"
select n.Id
from PredefinedNote n
where 
	n.DeletionDate is null and (
	n.ValidForAllGroups = 1 or
	n.Id in (
                
                select PredefinedNoteId 
                from 
					SaleFormat sf 
					inner join Product p on sf.ProductId = p.Id
					inner join PredefinedNotesGroups ng
						on p.FamilyId = ng.ProductGroupId and ng.ProductGroupType = 'Family'
				where 
					sf.Id = :saleFormatId
                               
                union
                               
                select PredefinedNoteId 
                from 
					SaleFormat sf 
					inner join Product p on sf.ProductId = p.Id
					inner join ProductCategory pc 
						on p.Id = pc.ProductId
					inner join PredefinedNotesGroups ng
						on pc.CategoryId = ng.ProductGroupId and ng.ProductGroupType = 'Category'
				where
					sf.Id = :saleFormatId))
order by n.Priority, n.Text")
				.SetParameter("saleFormatId", saleFormatId).List<int>().ToArray();

            return UnitOfWork.CurrentSession.QueryOver<PredefinedNote>()
                .And(Restrictions.On<PredefinedNote>(x => x.Id).IsIn(noteIds))
                .Where(x => x.ShowInPos)
                .List().ToArray();
        }

        public PredefinedNote[] FindForDigitalMenu()
        {
            // Selects undeleted notes flagged for the digital menu, in ascending Priority, and
            // removes deleted groups from each.
            var pNotes = UnitOfWork.CurrentSession
                .QueryOver<PredefinedNote>()
                    .Where(x => x.ShowInDigitalMenu && x.DeletionDate == null)
                    .OrderBy(x => x.Priority).Asc;
            return pNotes.List().Select(ClearNonExistantGroups).ToArray();
        }

		public void Save(PredefinedNote entity)
		{
			this.innerRepository.Save(entity);
		}

		public void Delete(PredefinedNote entity)
		{
			this.innerRepository.Delete(entity);
		}

		public PredefinedNote FindById(int id)
		{
			return ClearNonExistantGroups(this.innerRepository.FindById(id));
		}

		public IList<PredefinedNote> FindAll()
		{
			return innerRepository.FindAll().Select(ClearNonExistantGroups).ToList();
		}

		#endregion
	}
}
