namespace CALVILIO.POS.Common
{
    /// <summary>
    /// A dictionary that creates the value of a missing key with its factory on first read.
    /// </summary>
    public class AutoDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
    {
        private readonly Func<TKey, TValue> factory;

        public AutoDictionary(Func<TKey, TValue> factory)
        {
            this.factory = factory;
        }

        public new TValue this[TKey key]
        {
            get
            {
                if (!TryGetValue(key, out var value))
                {
                    value = factory(key);
                    base[key] = value;
                }
                return value;
            }
            set => base[key] = value;
        }

        // Callers holding it as an IDictionary read through the same indexer.
        TValue IDictionary<TKey, TValue>.this[TKey key] { get => this[key]; set => base[key] = value; }
    }
}
