/*
 * Persists custom action buttons directly through the current NHibernate session, with no inner
 * repository. It also looks a button up by its ActionId.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCustomActionButtonRepository : ICustomActionButtonRepository
    {
        public void Save(CustomActionButton entity)
        {
            // Save calls session Save, which inserts a new entity. The cash transaction repository
            // uses SaveOrUpdate, which can also update an existing one.
            UnitOfWork.CurrentSession.Save(entity);
        }

        public void Delete(CustomActionButton entity)
        {
            UnitOfWork.CurrentSession.Delete(entity);
        }

        public CustomActionButton FindById(int id)
        {
            return UnitOfWork.CurrentSession.Get<CustomActionButton>(id);
        }

        public IList<CustomActionButton> FindAll()
        {
            return UnitOfWork.CurrentSession.List<CustomActionButton>();
        }

        public CustomActionButton FindByActionId(Guid actionId)
        {
            // Returns null when no button has this ActionId. NHibernate throws if more than one
            // button shares it.
            return UnitOfWork.CurrentSession.QueryOver<CustomActionButton>()
                             .Where(x => x.ActionId == actionId)
                             .SingleOrDefault();
        }
    }
}
