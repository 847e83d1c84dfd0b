using System;

namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Creates the global ids that identify entities across workplaces and systems.
    /// </summary>
    public static class GlobalId
    {
        public static string Create()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
