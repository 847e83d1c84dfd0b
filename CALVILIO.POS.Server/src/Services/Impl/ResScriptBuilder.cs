/*
 * Builds a JavaScript snippet that defines a global RES object holding the translations for every
 * available language. It reads every public static field of the resource type's nested types as a
 * localizable string. For each language code it adds an object that maps resource keys to
 * translated text. A key that a language cannot translate is left out of that language's object.
 */
using System.Reflection;
using Newtonsoft.Json;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ResScriptBuilder(ILanguageProvider languageProvider) : IResScriptBuilder
    {
        public string Build()
        {
            return Build(typeof(Res));
        }
    
        internal string Build(Type resType)
        {
            var resources = resType
                .GetNestedTypes()
                .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public))
                .Select(x => (LocalizableString?)x.GetValue(null))
                .ToArray();

            var builder = new JObject();
            languageProvider.GetAvailableLanguageCodes().Each(code =>
            {
                var language = languageProvider.GetLanguageByCode(code);
                var translations = new JObject();
                resources.Each(res =>
                {
                    var translation = language.Translate(res!.Key);
                    if (translation != null)
                    {
                        translations.Add(new JProperty(res.Key, translation));
                    }
                });
                builder.Add(new JProperty(code, translations));
            });
            // Formatting.None keeps the JSON on one line, giving output shaped like var RES =
            // {"<code>":{"<key>":"<text>"}};.
            return string.Format("var RES = {0};", builder.ToString(Formatting.None));
        }
    }
}
