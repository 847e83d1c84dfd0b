/*
 * Maps lowercase two-letter language codes to display names from Localize.Text and converts
 * between them, following the same pattern as the country converter. The table is rebuilt on every
 * access, so names reflect the current localization. Unlike the country converter, lookups here
 * are case-sensitive in both directions. Misses return the input unchanged.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Common.Localization.Impl
{
    public class LanguageNameConverter : ILanguageNameConverter
    {
        /// <summary>
        /// Rebuilt on each read. Keys must stay unique and lowercase: a duplicate makes Add throw
        /// on every access, and callers' codes are never case-normalized before lookup.
        /// </summary>
        private Dictionary<string, string> LANGUAGE_CODES =>
            new Dictionary<string, string>{
                {"an",Localize.Text(Res.Const.LANGUAGE_AN)},
                {"be",Localize.Text(Res.Const.LANGUAGE_BE)},
                {"bg",Localize.Text(Res.Const.LANGUAGE_BG)},
                {"br",Localize.Text(Res.Const.LANGUAGE_BR)},
                {"bs",Localize.Text(Res.Const.LANGUAGE_BS)},
                {"ca",Localize.Text(Res.Const.LANGUAGE_CA)},
                {"ce",Localize.Text(Res.Const.LANGUAGE_CE)},
                {"co",Localize.Text(Res.Const.LANGUAGE_CO)},
                {"cs",Localize.Text(Res.Const.LANGUAGE_CS)},
                {"cy",Localize.Text(Res.Const.LANGUAGE_CY)},
                {"da",Localize.Text(Res.Const.LANGUAGE_DA)},
                {"de",Localize.Text(Res.Const.LANGUAGE_DE)},
                {"dv",Localize.Text(Res.Const.LANGUAGE_DV)},
                {"el",Localize.Text(Res.Const.LANGUAGE_EL)},
                {"en",Localize.Text(Res.Const.LANGUAGE_EN)},
                {"eo",Localize.Text(Res.Const.LANGUAGE_EO)},
                {"es",Localize.Text(Res.Const.LANGUAGE_ES)},
                {"et",Localize.Text(Res.Const.LANGUAGE_ET)},
                {"eu",Localize.Text(Res.Const.LANGUAGE_EU)},
                {"fa",Localize.Text(Res.Const.LANGUAGE_FA)},
                {"fi",Localize.Text(Res.Const.LANGUAGE_FI)},
                {"fo",Localize.Text(Res.Const.LANGUAGE_FO)},
                {"fr",Localize.Text(Res.Const.LANGUAGE_FR)},
                {"ga",Localize.Text(Res.Const.LANGUAGE_GA)},
                {"gd",Localize.Text(Res.Const.LANGUAGE_GD)},
                {"gl",Localize.Text(Res.Const.LANGUAGE_GL)},
                {"hr",Localize.Text(Res.Const.LANGUAGE_HR)},
                {"ht",Localize.Text(Res.Const.LANGUAGE_HT)},
                {"hu",Localize.Text(Res.Const.LANGUAGE_HU)},
                {"hy",Localize.Text(Res.Const.LANGUAGE_HY)},
                {"is",Localize.Text(Res.Const.LANGUAGE_IS)},
                {"it",Localize.Text(Res.Const.LANGUAGE_IT)},
                {"ka",Localize.Text(Res.Const.LANGUAGE_KA)},
                {"kk",Localize.Text(Res.Const.LANGUAGE_KK)},
                {"kl",Localize.Text(Res.Const.LANGUAGE_KL)},
                {"la",Localize.Text(Res.Const.LANGUAGE_LA)},
                {"lb",Localize.Text(Res.Const.LANGUAGE_LB)},
                {"lt",Localize.Text(Res.Const.LANGUAGE_LT)},
                {"lv",Localize.Text(Res.Const.LANGUAGE_LV)},
                {"mk",Localize.Text(Res.Const.LANGUAGE_MK)},
                {"mt",Localize.Text(Res.Const.LANGUAGE_MT)},
                {"nl",Localize.Text(Res.Const.LANGUAGE_NL)},
                {"no",Localize.Text(Res.Const.LANGUAGE_NO)},
                {"pl",Localize.Text(Res.Const.LANGUAGE_PL)},
                {"pt",Localize.Text(Res.Const.LANGUAGE_PT)},
                {"ro",Localize.Text(Res.Const.LANGUAGE_RO)},
                {"ru",Localize.Text(Res.Const.LANGUAGE_RU)},
                {"sc",Localize.Text(Res.Const.LANGUAGE_SC)},
                {"sh",Localize.Text(Res.Const.LANGUAGE_SH)},
                {"sk",Localize.Text(Res.Const.LANGUAGE_SK)},
                {"sl",Localize.Text(Res.Const.LANGUAGE_SL)},
                {"sq",Localize.Text(Res.Const.LANGUAGE_SQ)},
                {"sr",Localize.Text(Res.Const.LANGUAGE_SR)},
                {"sv",Localize.Text(Res.Const.LANGUAGE_SV)},
                {"tr",Localize.Text(Res.Const.LANGUAGE_TR)},
                {"uk",Localize.Text(Res.Const.LANGUAGE_UK)},
                {"uz",Localize.Text(Res.Const.LANGUAGE_UZ)},
                {"vi",Localize.Text(Res.Const.LANGUAGE_VI)},
                {"zh",Localize.Text(Res.Const.LANGUAGE_ZH)},
                {"ja",Localize.Text(Res.Const.LANGUAGE_JA)},
                {"ko",Localize.Text(Res.Const.LANGUAGE_KO)}
            };

        /// <summary>
        /// The codes come from a table built for this call. Keep the result rather than calling
        /// again, to avoid rebuilding every localized name.
        /// </summary>
        public IEnumerable<string> GetAllLanguagesCodes()
        {
            return LANGUAGE_CODES.Keys;
        }

        /// <summary>
        /// Exact, case-sensitive lookup: "de" returns the text for LANGUAGE_DE, but "DE" misses and
        /// is returned as "DE". A null code throws ArgumentNullException from ContainsKey.
        /// </summary>
        public string GetName(string languageCode)
        {
            if (!LANGUAGE_CODES.ContainsKey(languageCode))
            {
                return languageCode;
            }
            return LANGUAGE_CODES[languageCode];
        }

        /// <summary>
        /// Reverse lookup by exact ordinal string equality, so case and accents must match the
        /// localized text exactly. The first match found is returned, and an unmatched name comes
        /// back as given.
        /// </summary>
        public string GetCode(string languageName)
        {
            foreach (KeyValuePair<string, string> item in LANGUAGE_CODES)
            {
                if (item.Value == languageName)
                    return item.Key;
            }
            return languageName;
        }
    }
}
