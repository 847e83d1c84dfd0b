/*
 * Declares storage for print templates, with listing and lookup by id available both untyped and
 * for a requested PrintTemplate subtype, plus save and delete.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPrintTemplateRepository
    {
        IList<PrintTemplate> FindAll();
        /// <summary>
        /// The generic overloads return the requested subtype directly, so callers do not cast the
        /// result.
        /// </summary>
        IList<TPrintTemplate> FindAll<TPrintTemplate>() where TPrintTemplate: PrintTemplate;
        TPrintTemplate FindById<TPrintTemplate>(Int32 templateId) where TPrintTemplate : PrintTemplate;
        PrintTemplate FindById(Int32 templateId);
        void Save(PrintTemplate template);
        void Delete(PrintTemplate template);
    }
}
