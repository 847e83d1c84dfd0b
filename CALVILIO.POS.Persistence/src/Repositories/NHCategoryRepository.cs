/*
 * Loads product categories, either as plain lists or as the categories a point of sale should show
 * at the current moment. The two visibility methods run raw SQL that keeps categories whose weekly
 * schedule covers the current weekday and time of day, plus categories with no schedule. They only
 * collect ids. They then hand those ids to FindByIds, which loads the live Category entities in
 * batches. Save, Delete and the plain lookups go through a repository that handles logical
 * deletion, and FindParents and FindChildren filter on DeletionDate themselves.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCategoryRepository : ICategoryRepository
    {
        private readonly NHLogicalDeletionRepository<Category> innerRepository = new NHLogicalDeletionRepository<Category>();

        #region IRepository Members

        public void Save(Category entity)
        {
            innerRepository.Save(entity);
        }

        public Category FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<Category> FindAll()
        {
            return innerRepository.FindAll();
        }

        public IList<Category> FindVisibleInPos(int posId, int saleCenterId)
        {
            // @nowHour keeps only the time of day of :now, placed on 1900-01-01. The right outer
            // join keeps categories with no schedule rows, and the final "cs.CategoryId is null"
            // test lets them through. DATEPART(dw) numbers days according to the session's
            // DATEFIRST setting, and the Sunday = 1 mapping matches the default of 7. For a window
            // that crosses midnight, such as 22:00 to 02:00, a time of 01:00 moves to the next day
            // and falls between 22:00 and 02:00 of the next day, 23:00 matches as it is, and 12:00
            // fails. A StartTime equal to EndTime matches neither branch.
            var categoryIdsQuery = UnitOfWork.CurrentSession
                                           .CreateSQLQuery(@"
				declare @nowHour datetime = DATETIMEFROMPARTS(1900, 1, 1, DATEPART(HOUR, :now), DATEPART(MINUTE, :now), DATEPART(SECOND, :now), DATEPART(MILLISECOND, :now));
WITH  ValidSchedules as (
select c.Id as CategoryId from CategorySchedules cs
right outer join Category c on c.Id = cs.CategoryId
where 
-- Se encuentra dentro del día de la semana válido
((((select DATEPART(dw, :now)) = 1 and cs.Sunday = 1) OR
((select DATEPART(dw, :now)) = 2 and cs.Monday = 1) OR
((select DATEPART(dw, :now)) = 3 and cs.Tuesday = 1) OR
((select DATEPART(dw, :now)) = 4 and cs.Wednesday = 1) OR
((select DATEPART(dw, :now)) = 5 and cs.Thursday = 1) OR
((select DATEPART(dw, :now)) = 6 and cs.Friday = 1) OR
((select DATEPART(dw, :now)) = 7 and cs.Saturday = 1))
-- Se encuentra dentro del rango de horas válido
and  

(
	(
		StartTime < EndTime AND @nowHour between StartTime and EndTime
	)
	OR
	(
		-- Si la hora actual es menor que la de inicio, se considera que es del día posterior ya que si no, siempre va a ser falso
		EndTime < StartTime AND CASE 
			WHEN @nowHour < EndTime 
			THEN DATEADD(DAY, 1, @nowHour) 
			ELSE @nowHour END 
		between StartTime and DATEADD(DAY, 1, EndTime) 
	)
						 
))
-- Su categoría no tiene horarios
or cs.CategoryId is null
)	
		select c.Id
from 
	Category c
	left outer join Category pc on c.ParentCategoryId = pc.Id
	inner join ValidSchedules vs on vs.CategoryId = c.Id
where
	c.ShowInPos = 1 and
	c.DeletionDate is null and
	c.ParentCategoryId is null and
	(c.ValidForAllPosGroups = 1 or c.Id in (select cpg.CategoryId FROM CategoryPosGroups cpg INNER JOIN Pos p ON cpg.PosGroupId = p.GroupId WHERE p.Id = :posId)) and
	(c.ValidForAllSaleCenters = 1 or c.Id in (select csc.CategoryId from CategorySaleCenters csc where csc.SaleCenterId = :saleCenterId))	
		");

            // Only top-level categories with ShowInPos set are kept. Each must be valid for all
            // POS groups or for the group of posId, and for all sale centers or for saleCenterId.
            // A category with several matching schedules yields its id more than once, but loading
            // by IN returns it once.
            var categoryIds = categoryIdsQuery.SetInt32("posId", posId)
                                              .SetInt32("saleCenterId", saleCenterId)
                                              .SetDateTime("now", SystemTime.Now())
                                              .List<int>();

            return FindByIds(categoryIds.ToArray());
        }

        public IList<Category> FindVisibleChildren(int categoryId)
        {
            // Uses the same weekday and time-window test as FindVisibleInPos. Here it keeps live,
            // shown children of categoryId, and the inner join on the parent requires that parent
            // row to exist. No POS group or sale center filter applies to children.
            var categoryIdsQuery = UnitOfWork.CurrentSession
                                           .CreateSQLQuery(@"
declare @nowHour datetime = DATETIMEFROMPARTS(1900, 1, 1, DATEPART(HOUR, :now), DATEPART(MINUTE, :now), DATEPART(SECOND, :now), DATEPART(MILLISECOND, :now));
WITH  ValidSchedules as (
select c.Id as CategoryId from CategorySchedules cs
right outer join Category c on c.Id = cs.CategoryId
where 
-- Se encuentra dentro del día de la semana válido
((((select DATEPART(dw, :now)) = 1 and cs.Sunday = 1) OR
((select DATEPART(dw, :now)) = 2 and cs.Monday = 1) OR
((select DATEPART(dw, :now)) = 3 and cs.Tuesday = 1) OR
((select DATEPART(dw, :now)) = 4 and cs.Wednesday = 1) OR
((select DATEPART(dw, :now)) = 5 and cs.Thursday = 1) OR
((select DATEPART(dw, :now)) = 6 and cs.Friday = 1) OR
((select DATEPART(dw, :now)) = 7 and cs.Saturday = 1))
-- Se encuentra dentro del rango de horas válido
and  

(
	(
		StartTime < EndTime AND @nowHour between StartTime and EndTime
	)
	OR
	(
		-- Si la hora actual es menor que la de inicio, se considera que es del día posterior ya que si no, siempre va a ser falso
		EndTime < StartTime AND CASE 
			WHEN @nowHour < EndTime 
			THEN DATEADD(DAY, 1, @nowHour) 
			ELSE @nowHour END 
		between StartTime and DATEADD(DAY, 1, EndTime) 
	)
						 
))
-- Su categoría no tiene horarios
or cs.CategoryId is null
)

select c.Id
from 
	Category c
	inner join Category pc on c.ParentCategoryId = pc.Id
	inner join ValidSchedules vs on vs.CategoryId = c.Id
where
	c.DeletionDate is null and
	c.ParentCategoryId = :categoryId and
	c.ShowInPos = 1
");
            var categoryIds = categoryIdsQuery.SetDateTime("now", SystemTime.Now()).SetInt32("categoryId", categoryId).List<int>();
            return FindByIds(categoryIds.ToArray());
        }

        /// <summary>
        /// Top-level categories are the live ones with no ParentCategory. The query does not check
        /// schedules or ShowInPos.
        /// </summary>
        public IList<Category> FindParents()
        {
            return innerRepository.FindByCriteria(DetachedCriteria.For<Category>()
                                                                  .Add(Restrictions.IsNull("DeletionDate"))
                                                                  .Add(Restrictions.IsNull("ParentCategory"))
                                                                  .SetResultTransformer(Transformers.DistinctRootEntity));
        }

        public IList<Category> FindChildren(int categoryId)
        {
            return innerRepository.FindByCriteria(DetachedCriteria.For<Category>()
                                                                  .Add(Restrictions.IsNull("DeletionDate"))
                                                                  .Add(Restrictions.Eq("ParentCategory.Id", categoryId))
                                                                  .SetResultTransformer(Transformers.DistinctRootEntity));
        }

        /// <summary>
        /// Splits the ids with Partition(500) and runs one IN query for each group. Deleted
        /// categories are dropped, so the result can be shorter than the input. Ids with no
        /// category are simply missing from it.
        /// </summary>
        public IList<Category> FindByIds(int[] categoryIds)
        {
            return categoryIds
                .Partition(500)
                .SelectMany(ids =>
                {
                    return UnitOfWork.CurrentSession.QueryOver<Category>()
                                     .WhereRestrictionOn(x => x.Id).IsIn(ids)
                                     .And(Restrictions.IsNull(Projections.Property<Category>(x => x.DeletionDate)))
                                     .TransformUsing(Transformers.DistinctRootEntity)
                                     .List();
                })
                .ToArray();
        }

        public void Delete(Category entity)
        {
            innerRepository.Delete(entity);
        }

        #endregion
    }
}
