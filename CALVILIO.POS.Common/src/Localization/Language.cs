using System.Reflection;

namespace CALVILIO.POS.Common.Localization
{
    /// <summary>
    /// The texts of one language, by key. DEFAULT holds the default text of every entry of Res.
    /// </summary>
    public class Language
    {
        public static readonly Language DEFAULT = new Language("es", typeof(Res)
            .GetNestedTypes()
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public))
            .Where(field => field.FieldType == typeof(LocalizableString))
            .Select(field => (LocalizableString)field.GetValue(null)));

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public Language(string code, IEnumerable<LocalizableString> strings)
        {
            Code = code;
            // A key given twice keeps its last text, as a later line of a .lang file overrides.
            foreach (var text in strings)
            {
                texts[text.Key] = text.DefaultValue;
            }
        }

        public string Code { get; }

        /// <summary>
        /// Null where the language has no text for the key.
        /// </summary>
        public string Translate(string key)
        {
            return texts.TryGetValue(key, out var text) ? text : null;
        }
    }
}
