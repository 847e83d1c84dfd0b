/*
 * Stores labels directly in the current session without logical deletion: Delete removes the row,
 * and FindAll returns every label. Nothing here flushes, so writes reach the database when the
 * session is flushed.
 */
using System.Collections.Generic;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHLabelRepository : ILabelRepository
{
    public void Save(Label entity)
    {
        UnitOfWork.CurrentSession.Save(entity);
    }

    public Label FindById(int id)
    {
        return UnitOfWork.CurrentSession.Get<Label>(id);
    }

    public IList<Label> FindAll()
    {
        return UnitOfWork.CurrentSession.CreateCriteria(typeof(Label)).List<Label>();
    }

    public void Delete(Label entity)
    {
        UnitOfWork.CurrentSession.Delete(entity);
    }
}
