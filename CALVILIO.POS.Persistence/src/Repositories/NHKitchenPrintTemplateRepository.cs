/*
 * Kitchen print templates stored with logical deletion, and Delete refuses to remove the last
 * undeleted template. This keeps one template available for Get, which returns the first undeleted
 * template.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHKitchenPrintTemplateRepository : IKitchenPrintTemplateRepository
{
    readonly NHLogicalDeletionRepository<KitchenPrintTemplate> inner = new NHLogicalDeletionRepository<KitchenPrintTemplate>();

    public void Save(KitchenPrintTemplate entity)
    {
        inner.Save(entity);
    }

    public void Delete(KitchenPrintTemplate entity)
    {
        // FindAll counts only undeleted templates. When exactly one remains, every delete is
        // refused with a localized DomainException, whichever entity was passed.
        if (inner.FindAll().Count == 1)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_UNIQUE_KITCHEN_PRINT_TEMPLATE));
        }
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
