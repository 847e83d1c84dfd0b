/*
 * Custom query catalogue with an Initialize step, a list of all custom queries, and a lookup from
 * query name to permission name.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface ICustomQueryProvider
    {
        void Initialize();
        IEnumerable<CustomQueryDTO> GetAll();
        string GetPermissionName(string queryName);
    }
}
