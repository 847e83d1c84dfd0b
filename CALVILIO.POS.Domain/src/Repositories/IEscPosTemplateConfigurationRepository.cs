/*
 * Reads ESC/POS template configurations, either by Guid or as a full list, and asserts that a
 * configuration exists for a given EscPosTemplate.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Printing.EscPos;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IEscPosTemplateConfigurationRepository
    {
        TemplateConfiguration FindById(Guid id);
        IList<TemplateConfiguration> FindAll();
        void AssertConfigurationExistsFor(EscPosTemplate template);
    }
}
