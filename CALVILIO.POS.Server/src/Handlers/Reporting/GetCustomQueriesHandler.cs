/*
 * Lists the custom queries held by the provider as menu entries: Process reads every query from
 * the provider, copies five descriptive fields of each into a menu DTO and returns them as an
 * array in the response.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCustomQueriesHandler : AutoCommitMessageHandler<GetCustomQueriesRequest>
{
    /// <summary>
    /// Source of the full custom query definitions; only their menu-facing fields leave this
    /// handler.
    /// </summary>
    private readonly ICustomQueryProvider provider;

    public GetCustomQueriesHandler(ICustomQueryProvider provider)
    {
        this.provider = provider;
    }

    protected override AbstractMessage Process(GetCustomQueriesRequest request)
    {
        // One DTO per query, in the provider's order. ToArray runs the projection once, so the
        // response holds a fixed array rather than a deferred query over the provider's results.
        var queriesForMenu = provider.GetAll()
                                     .Select(query => new Bus.Reporting.DTOs.CustomQueryInMenuDTO
                                                      {
                                                              Name = query.Name,
                                                              Group = query.Group,
                                                              Guid = query.Guid,
                                                              ShowInAdmin = query.ShowInAdmin,
                                                              InstallationTypes = query.InstallationTypes
                                                      })
                                     .ToArray();
        return new GetCustomQueriesResponse { Queries = queriesForMenu };
    }
}
