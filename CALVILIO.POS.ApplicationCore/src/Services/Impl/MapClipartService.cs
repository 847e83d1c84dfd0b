/*
 * Lists map clipart images, read by reflection from resource classes: floors, furniture and
 * tables. Tables can exclude status variants.
 */
using CALVILIO.POS.ApplicationCore.Maps;
using CALVILIO.POS.ApplicationCore.Properties;
using System.Drawing;
using System.Reflection;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class MapClipartService : IMapClipartService
    {
        /// <summary>
        /// Each closed type such as Cache&lt;FloorImages&gt; has its own static field, so
        /// reflection over T's public static Bitmap properties runs once per resource class and the
        /// resulting array is reused.
        /// </summary>
        private static class Cache<T>
        {
            public static readonly IEnumerable<Clipart> Cliparts = typeof(T)
                .GetProperties(BindingFlags.Static | BindingFlags.Public)
                .Where(x => x.PropertyType == typeof(Bitmap))
                .Select(x => new Clipart(x.Name, (Image)x.GetValue(null, null)!)).ToArray();
        }

        public IEnumerable<Clipart> GetFloors()
        {
            return MapClipartService.Cache<FloorImages>.Cliparts;
        }

        public IEnumerable<Clipart> GetFurnitures()
        {
            return Cache<FurnitureImages>.Cliparts;
        }

        public IEnumerable<Clipart> GetTables(bool includeStatusCliparts)
        {
            var tables = MapClipartService.Cache<TableImages>.Cliparts;

            // Table images whose names end in "_pr" or "_bs" are treated as status variants and
            // dropped. All other table images stay.
            if (!includeStatusCliparts)
            {
                tables = tables.Where(x => !x.Name.EndsWith("_pr") && !x.Name.EndsWith("_bs"));
            }

            return tables.ToArray();
        }
    }
}
