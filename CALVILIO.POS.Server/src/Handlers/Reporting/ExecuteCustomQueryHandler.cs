/*
 * Runs a stored custom query for a reporting request. It finds the query definition whose Guid
 * matches the request and builds one name-to-value map of parameters and resources. It hands the
 * SQL and that map to the executor, then returns the resulting DataTable with the query's column
 * and row-style definitions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;

using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	public class ExecuteCustomQueryHandler : AutoCommitMessageHandler<ExecuteCustomQueryRequest>
	{
        private readonly ICustomQueryProvider queryProvider;
        private readonly ICustomQueryExecutor executor;

        public ExecuteCustomQueryHandler(
            ICustomQueryProvider queryProvider,
            ICustomQueryExecutor executor)
		{
            this.queryProvider = queryProvider;
            this.executor = executor;
        }


        protected override AbstractMessage Process(ExecuteCustomQueryRequest request)
        {
            CustomQueryDTO query = queryProvider
                .GetAll()
                .FirstOrDefault(x => x.Guid == request.QueryGuid);

            // One map holds both the caller's parameters and the query's resources, because the
            // executor receives a single set of named values for the SQL.
            Dictionary<string, object> resourcesAndParams = new Dictionary<string, object>();

            // Caller values go in first, then query resources; every declared parameter the caller
            // omitted is bound to DBNull.Value, so the SQL gets a value for each name.
            // Dictionary.Add throws on a repeated key, so a resource named like a supplied
            // parameter fails the request.
            request.Params.Each(x => resourcesAndParams.Add(x.Key, x.Value));
            query.Resources.Each(r => resourcesAndParams.Add(r.Name, r.Value));
            query.Params
                .Where(param => !request.Params.ContainsKey(param.Name))
                .Each(param => resourcesAndParams.Add(param.Name, DBNull.Value));

            DataTable table = executor.Execute(query.Sql, resourcesAndParams);

            return new ExecuteCustomQueryResponse()
            {
                Result = new CustomQueryResultDTO()
                {
                    Data = table,
                    Columns = query.Columns,
                    RowStyles = query.RowStyles
                }
            };
        }
    }
}
