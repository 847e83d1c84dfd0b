namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Wraps a single object in a collection, e.g. <c>item.AsArray().Concat(others)</c>.
    /// </summary>
    public static class ObjectToCollectionExtensions
    {
        public static T[] AsArray<T>(this T item)
        {
            return new[] { item };
        }

        public static List<T> AsList<T>(this T item)
        {
            return new List<T> { item };
        }
    }
}
