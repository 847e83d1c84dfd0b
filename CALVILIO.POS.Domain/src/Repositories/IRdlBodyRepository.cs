/*
 * Reads RDL bodies by file name or as a full list, and asserts that a body exists for a given
 * RdlTemplate.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Printing.Rdl;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IRdlBodyRepository
    {
        RdlBody FindByFileName(String fileName);
        IList<RdlBody> FindAll();
        void AssertBodyExistsFor(RdlTemplate template);
    }
}
