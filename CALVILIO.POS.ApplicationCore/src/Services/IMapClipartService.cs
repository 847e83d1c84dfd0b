/*
 * Supplies map clipart for floors, furniture and tables. Table clipart can include status variants
 * on request.
 */
using System.Collections.Generic;
using CALVILIO.POS.ApplicationCore.Maps;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IMapClipartService
    {
        IEnumerable<Clipart> GetFloors();
        IEnumerable<Clipart> GetFurnitures();
        IEnumerable<Clipart> GetTables(bool includeStatusCliparts);
    }
}
