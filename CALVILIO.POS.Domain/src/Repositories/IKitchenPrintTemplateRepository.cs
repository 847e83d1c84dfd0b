/*
 * Declares storage access for kitchen print templates, extending the generic repository with a
 * keyless lookup.
 */
using CALVILIO.POS.Domain.Kitchen.Printers;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IKitchenPrintTemplateRepository : IRepository<KitchenPrintTemplate>
    {
        /// <summary>
        /// Takes no identifier, so it returns one template rather than selecting by key.
        /// </summary>
        KitchenPrintTemplate Get();
    }
}
