/*
 * Builds and maintains the list of audit queries, each a name plus a set of audit event types. The
 * list is loaded once, on first access, from the built-in all-events query and from the
 * `.standard` and `.custom` files in the `audit-queries` folder. Each file holds comma-separated
 * event ids. Adding, updating or removing a custom query changes the in-memory list and its
 * `.custom` file together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Persistence.Services.Impl;

public class AuditQueryDAO : IAuditQueryDAO
{
    /// <summary>
    /// Loaded by `LoadQueries` on the first call that reads `Value`. After that, `AddOrUpdate` and
    /// `RemoveIfExists` edit the list in place, and the files are never read again.
    /// </summary>
    private readonly Lazy<IList<IAuditQuery>> queries;
    private readonly IFileSystem fileSystem;
    private readonly ISystemEnvironment systemEnvironment;

    public AuditQueryDAO(IFileSystem fileSystem, ISystemEnvironment systemEnvironment)
    {
        // Creating the `Lazy` before the fields are assigned works because `LoadQueries` runs only
        // when `Value` is first read, after the constructor has finished.
        queries = new Lazy<IList<IAuditQuery>>(LoadQueries);
        this.fileSystem = fileSystem;
        this.systemEnvironment = systemEnvironment;
    }

    protected virtual string QueryPath
    {
        get { return Path.Combine(systemEnvironment.ApplicationLocation, "audit-queries"); }
    }

    private IList<IAuditQuery> LoadQueries()
    {
        // Result order is the all-events query first, then standard queries by name, then custom
        // queries by name; added queries are appended at the end.
        var results = new List<IAuditQuery>
        {
            new AllEventsAuditQuery()
        };

        results.AddRange(LoadStandardQueries());
        results.AddRange(LoadCustomQueries());
        return results;
    }

    private IEnumerable<IAuditQuery> LoadStandardQueries()
    {
        // The file name without its extension becomes the query name, and `ToArray` reads every
        // matching file once while loading.
        return fileSystem
            .GetDirectoryFiles(QueryPath, "*.standard")
            .Select(x => new StandardAuditQuery
            {
                Name = Path.GetFileNameWithoutExtension(x),
                Events = ParseEvents(fileSystem.ReadAllText(x))
            })
            .OrderBy(x => x.Name)
            .ToArray();
    }

    private IEnumerable<IAuditQuery> LoadCustomQueries()
    {
        return fileSystem.GetDirectoryFiles(QueryPath, "*.custom")
              .Select(x => new CustomAuditQuery
              {
                  Name = Path.GetFileNameWithoutExtension(x),
                  Events = ParseEvents(fileSystem.ReadAllText(x))
              })
              .OrderBy(x => x.Name)
              .ToArray();
    }

    public IEnumerable<IAuditQuery> GetAll()
    {
        return queries.Value;
    }

    public void AddOrUpdate(string originalQueryName, CustomAuditQuery query)
    {
        // Removing by the original name first lets a rename drop the old entry and delete its old
        // `.custom` file before the new one is written.
        RemoveIfExists(originalQueryName);

        queries.Value.Add(query);

        SaveToDisk(query);
    }

    private string GetCustomQueryPath(string customQueryName)
    {
        // For example, the name `Voids` maps to `audit-queries/Voids.custom` under the application
        // location.
        return Path.Combine(QueryPath, string.Format("{0}.custom", customQueryName));
    }

    private void SaveToDisk(CustomAuditQuery query)
    {
        var filePath = GetCustomQueryPath(query.Name);
        fileSystem.WriteAllText(filePath, FormatEvents(query.Events));
    }

    private void RemoveIfExists(string queryName)
    {
        // This matches the first query with that name of any kind, but only the `.custom` file for
        // that name is deleted from disk.
        var existingQuery = queries.Value.FirstOrDefault(x => x.Name == queryName);
        if (existingQuery != null)
        {
            queries.Value.Remove(existingQuery);
        }

        var queryPath = GetCustomQueryPath(queryName);
        if (fileSystem.ExistsFile(queryPath))
        {
            fileSystem.DeleteFile(queryPath);
        }
    }

    public void Remove(IAuditQuery query)
    {
        // Read-only queries throw before anything is removed, so neither the list nor the disk
        // changes.
        if (query.IsReadOnly)
        {
            throw new ArgumentException(Localize.Text(Res.Msg.MSG_READONLY_QUERIES_CANNOT_BE_DELETED));
        }

        RemoveIfExists(query.Name);
    }

    public IEnumerable<AuditEventTypeDTO> GetAllEvents()
    {
        return GetNonObsoleteEvents()
            .Select(x => new AuditEventTypeDTO
            {
                Id = x,
                Description = ((AuditEventType)x).GetDescription()
            });
    }

    private static string FormatEvents(IEnumerable<AuditEventType> events)
    {
        // Writes each event as its integer value, so events 1 and 4 become `"1,4"`, which
        // `ParseEvents` reads back.
        return string.Join(",", events.Select(x => ((int)x).ToString()).ToArray());
    }

    private static IEnumerable<AuditEventType> ParseEvents(string events)
    {
        // Empty entries are skipped, and a non-numeric entry makes `int.Parse` throw. `Intersect`
        // drops ids that are obsolete or undefined and also removes duplicates, so `"3,3,,99"`
        // gives only event 3 if 99 is not a current event.
        return events
            .Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
            .Select(x => int.Parse(x))
            .Intersect(GetNonObsoleteEvents())
            .Select(x => (AuditEventType)x)
            .ToArray();
    }

    private static readonly int[] EVENT_VALUES = GetNonObsoleteEvents().ToArray();

    private static IEnumerable<int> GetNonObsoleteEvents()
    {
        // Reads the public static fields of the enum, which are its members, and keeps the values
        // of those without `[Obsolete]`.
        return typeof(AuditEventType)
            .GetFields(BindingFlags.Static | BindingFlags.Public)
            .Where(f => !f.HasAttribute<ObsoleteAttribute>())
            .Select(f => (int)f.GetValue(null));
    }	
}
