/*
 * Kitchen print templates stored with logical deletion, so deleted templates stay in the database
 * but are hidden from FindById, FindAll and Get. Unlike NHKitchenPrintTemplateRepository, Delete
 * has no guard here, so every template can be deleted, and Get then returns null.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHKitchenPrintTemplateHubRepository : IKitchenPrintTemplateRepository
{
    readonly NHLogicalDeletionRepository<KitchenPrintTemplate> inner = new NHLogicalDeletionRepository<KitchenPrintTemplate>();

    public void Save(KitchenPrintTemplate entity)
    {
        inner.Save(entity);
    }

    public void Delete(KitchenPrintTemplate entity)
    {
        inner.Delete(entity);
    }

    public KitchenPrintTemplate FindById(int id)
    {
        return inner.FindById(id);
    }

    public KitchenPrintTemplate Get()
    {
        // The first undeleted template; null when none is left.
        return inner.FindAll().FirstOrDefault();
    }

    public IList<KitchenPrintTemplate> FindAll()
    {
        return inner.FindAll();
    }
}
