/*
 * A print template repository that hands every call to a logical-deletion repository and narrows
 * the results to a template subtype when asked.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories
{
    /// <summary>
    /// Ticket print templates (ESC/POS and RDL); they are logically deleted through the inner
    /// repository, so deleted ones are not found.
    /// </summary>
    public class NHPrintTemplateRepository : IPrintTemplateRepository
    {
        private readonly NHLogicalDeletionRepository<PrintTemplate> inner = new NHLogicalDeletionRepository<PrintTemplate>();

        public IList<PrintTemplate> FindAll()
        {
            return inner.FindAll();
        }

        public IList<TPrintTemplate> FindAll<TPrintTemplate>() where TPrintTemplate : PrintTemplate
        {
            // This loads all templates and filters by type in memory; there is no per-type query.
            return inner.FindAll().OfType<TPrintTemplate>().ToList();
        }

        public TPrintTemplate FindById<TPrintTemplate>(int templateId) where TPrintTemplate : PrintTemplate
        {
            // A template that has this id but is of another type gives null, not an exception.
            return FindById(templateId) as TPrintTemplate;
        }

        public PrintTemplate FindById(int templateId)
        {
            return inner.FindById(templateId);
        }

        public void Save(PrintTemplate template)
        {
            inner.Save(template);
        }

        public void Delete(PrintTemplate template)
        {
            inner.Delete(template);
        }
    }
}
