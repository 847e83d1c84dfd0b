/*
 * Adds to the generic digital menu repository a query for licensed menus and a lookup by string
 * global id.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IDigitalMenuRepository : IRepository<DigitalMenu>
    {
        IEnumerable<DigitalMenu> FindAllLicensed();
        DigitalMenu FindByGlobalId(string globalId);
    }
}
