/*
 * Kitchen displays stored with logical deletion: Delete only stamps a deletion date, and FindById
 * and FindAll leave out deleted displays.
 */
using System.Collections.Generic;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHKitchenDisplayRepository : IKitchenDisplayRepository
{
    readonly NHLogicalDeletionRepository<KitchenDisplay> innerRepository = new NHLogicalDeletionRepository<KitchenDisplay>();

    public void Save(KitchenDisplay entity)
    {
        innerRepository.Save(entity);
    }

    public void Delete(KitchenDisplay entity)
    {
        innerRepository.Delete(entity);
    }

    public KitchenDisplay FindById(int id)
    {
        return innerRepository.FindById(id);
    }

    public IList<KitchenDisplay> FindAll()
    {
        return innerRepository.FindAll();
    }
}
