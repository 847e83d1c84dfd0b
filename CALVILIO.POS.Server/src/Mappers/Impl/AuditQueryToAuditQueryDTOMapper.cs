/*
 * Copies an audit query into its DTO and expands each event type into an id and description pair.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class AuditQueryToAuditQueryDTOMapper : IMapper<IAuditQuery, AuditQueryDTO>
{
    public AuditQueryDTO Map([DisallowNull] IAuditQuery source)
    {
        // Id is the enum's integer value, and Description comes from GetDescription. The
        // projection runs when ToArray is called below.
        var events =
            source.Events.Select(x => new AuditEventTypeDTO { Id = (int)x, Description = x.GetDescription() });

        // OriginalName and Name both receive source.Name here.
        return new AuditQueryDTO
        {
            OriginalName = source.Name,
            Name = source.Name,
            Events = events.ToArray(),
            IsReadOnly = source.IsReadOnly
        };
    }
}
