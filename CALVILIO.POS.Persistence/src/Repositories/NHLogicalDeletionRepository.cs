/*
 * Generic repository for entities that are deleted by stamping DeletionDate instead of removing
 * the row. It wraps NHRepository and hides deleted entities from FindById and FindAll.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHLogicalDeletionRepository<TEntity> where TEntity : LogicalDeletionEntity<TEntity>
{
    readonly NHRepository<TEntity> innerRepository = new NHRepository<TEntity>();

    public virtual void Save(TEntity entity)
    {
        // An entity already marked deleted cannot be saved again; a localized DomainException is
        // thrown instead.
        if (entity.IsDeleted)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SAVE_A_DELETED_ENTITY, entity));
        }

        innerRepository.Save(entity);
    }

    /// <summary>
    /// Stamps the current SystemTime and saves through the inner repository directly, so this
    /// class's IsDeleted check in Save is not applied.
    /// </summary>
    public virtual void Delete(TEntity entity)
    {
        entity.DeletionDate = SystemTime.Now();
        innerRepository.Save(entity);
    }

    public virtual TEntity FindById(int id)
    {
        var entity = innerRepository.Get(id);
        if (entity != null && entity.IsDeleted)
        {
            entity = null;
        }
        return entity;
    }

    public virtual IList<TEntity> FindAll()
    {
        var criteria = DetachedCriteria.For<TEntity>()
            .Add(Restrictions.IsNull("DeletionDate"))
            .SetResultTransformer(Transformers.DistinctRootEntity);
        return innerRepository.FindByCriteria(criteria);
    }

    /// <summary>
    /// Runs the caller's criteria unchanged, with no DeletionDate filter added.
    /// </summary>
    public virtual IList<TEntity> FindByCriteria(DetachedCriteria criteria)
    {
        return innerRepository.FindByCriteria(criteria);
    }
}
