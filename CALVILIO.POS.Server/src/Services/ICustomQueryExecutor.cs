/*
 * Runs a SQL string with named parameters and returns the result as a DataTable.
 */
using System.Data;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface ICustomQueryExecutor
    {
        DataTable Execute(string sql, IDictionary<string, object> parameters);
    }
}
