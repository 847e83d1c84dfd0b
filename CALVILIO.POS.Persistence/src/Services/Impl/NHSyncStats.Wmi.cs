using System;
using System.Globalization;
using System.Linq;
using System.Management;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class NHSyncStats
    {
        /// <summary>
        /// Runs a WMI query and gives, as text, the value of the first property of the first object
        /// found; empty when the query finds nothing.
        /// </summary>
        private static string ExecuteWql(string query)
        {
            using (var searcher = new ManagementObjectSearcher(query))
            using (var results = searcher.Get())
            {
                var first = results.Cast<ManagementBaseObject>().FirstOrDefault();
                var value = first?.Properties.Cast<PropertyData>().FirstOrDefault()?.Value;
                return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
