namespace CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;

/// <summary>
/// Reports how occupancy is spread across places and turns.
/// </summary>
public interface IOccupancyQuery
{
    /// <summary>
    /// Returns occupancy distribution stats between places and turns for the given parameters
    /// </summary>
    IEnumerable<OccupancyStats> Execute(int[] workplaceIds, Int32? saleCenterId);
}
