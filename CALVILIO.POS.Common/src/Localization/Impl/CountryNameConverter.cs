/*
 * Maps two-letter uppercase country codes to display names from Localize.Text and converts in both
 * directions. COUNTRY_CODES is rebuilt on every read, so each lookup sees whatever text
 * Localize.Text returns at that moment rather than a cached snapshot. IsValidCode and
 * GetAllCountryCodes work only on the keys. GetName goes from code to localized name, and GetCode
 * scans the values to go from a name back to its code. Both return their input unchanged when
 * nothing matches, so callers get the raw text back instead of an error.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Common.Localization.Impl
{
    /// <summary>
    /// https://docs.microsoft.com/en-us/windows/desktop/Intl/language-identifier-constructs
    /// The language identifier uses the language subtag from,
    /// ISO 639-2: Codes for the representation of names and languages,
    /// which specifies the representation of names of languages and is maintained by the ISO 
    /// 639 Maintenance Agency. That subtag value is always the two-character code when it is 
    /// defined in ISO 639-1 or else the three-character code defined in ISO 639-2. The country/
    /// region subtag uses the country code from ISO 3166-1:2006, Codes for the representation 
    /// of names of countries and their subdivisions—Part 1:Country codes, which specifies 
    /// representations for the names of countries, dependencies, and areas of special sov-
    /// ereignty and is maintained by the ISO 3166 Maintenance Agency. The country/region 
    /// code is always the two-character code.
    /// </summary>
    public class CountryNameConverter : Restaurant.ICountryNameConverter
    {
        /// <summary>
        /// This is an expression-bodied property, not a field, so each access allocates a new
        /// dictionary and calls Localize.Text once per entry. The collection initializer uses Add,
        /// so a repeated key would throw ArgumentException on every access and break all four
        /// methods. Keys must stay unique and uppercase, because IsValidCode and GetName upper-case
        /// their input before looking it up. A new country needs both an entry here and a Res.Const
        /// constant to pass to Localize.Text.
        /// </summary>
        private Dictionary<string, string> COUNTRY_CODES =>
            new Dictionary<string, string>{
        {"AF", Localize.Text(Res.Const.COUNTRY_CODE_AF)},
        {"AL", Localize.Text(Res.Const.COUNTRY_CODE_AL)},
        {"DE", Localize.Text(Res.Const.COUNTRY_CODE_DE)},
        {"AD", Localize.Text(Res.Const.COUNTRY_CODE_AD)},
        {"AO", Localize.Text(Res.Const.COUNTRY_CODE_AO)},
        {"AI", Localize.Text(Res.Const.COUNTRY_CODE_AI)},
        {"AQ", Localize.Text(Res.Const.COUNTRY_CODE_AQ)},
        {"AG", Localize.Text(Res.Const.COUNTRY_CODE_AG)},
        {"SA", Localize.Text(Res.Const.COUNTRY_CODE_SA)},
        {"DZ", Localize.Text(Res.Const.COUNTRY_CODE_DZ)},
        {"AR", Localize.Text(Res.Const.COUNTRY_CODE_AR)},
        {"AM", Localize.Text(Res.Const.COUNTRY_CODE_AM)},
        {"AW", Localize.Text(Res.Const.COUNTRY_CODE_AW)},
        {"AU", Localize.Text(Res.Const.COUNTRY_CODE_AU)},
        {"AT", Localize.Text(Res.Const.COUNTRY_CODE_AT)},
        {"AZ", Localize.Text(Res.Const.COUNTRY_CODE_AZ)},
        {"BE", Localize.Text(Res.Const.COUNTRY_CODE_BE)},
        {"BS", Localize.Text(Res.Const.COUNTRY_CODE_BS)},
        {"BH", Localize.Text(Res.Const.COUNTRY_CODE_BH)},
        {"BD", Localize.Text(Res.Const.COUNTRY_CODE_BD)},
        {"BB", Localize.Text(Res.Const.COUNTRY_CODE_BB)},
        {"BZ", Localize.Text(Res.Const.COUNTRY_CODE_BZ)},
        {"BJ", Localize.Text(Res.Const.COUNTRY_CODE_BJ)},
        {"BT", Localize.Text(Res.Const.COUNTRY_CODE_BT)},
        {"BY", Localize.Text(Res.Const.COUNTRY_CODE_BY)},
        {"MM", Localize.Text(Res.Const.COUNTRY_CODE_MM)},
        {"BO", Localize.Text(Res.Const.COUNTRY_CODE_BO)},
        {"BA", Localize.Text(Res.Const.COUNTRY_CODE_BA)},
        {"BW", Localize.Text(Res.Const.COUNTRY_CODE_BW)},
        {"BR", Localize.Text(Res.Const.COUNTRY_CODE_BR)},
        {"BN", Localize.Text(Res.Const.COUNTRY_CODE_BN)},
        {"BG", Localize.Text(Res.Const.COUNTRY_CODE_BG)},
        {"BF", Localize.Text(Res.Const.COUNTRY_CODE_BF)},
        {"BI", Localize.Text(Res.Const.COUNTRY_CODE_BI)},
        {"CV", Localize.Text(Res.Const.COUNTRY_CODE_CV)},
        {"KH", Localize.Text(Res.Const.COUNTRY_CODE_KH)},
        {"CM", Localize.Text(Res.Const.COUNTRY_CODE_CM)},
        {"CA", Localize.Text(Res.Const.COUNTRY_CODE_CA)},
        {"TD", Localize.Text(Res.Const.COUNTRY_CODE_TD)},
        {"CL", Localize.Text(Res.Const.COUNTRY_CODE_CL)},
        {"CN", Localize.Text(Res.Const.COUNTRY_CODE_CN)},
        {"CY", Localize.Text(Res.Const.COUNTRY_CODE_CY)},
        {"VA", Localize.Text(Res.Const.COUNTRY_CODE_VA)},
        {"CO", Localize.Text(Res.Const.COUNTRY_CODE_CO)},
        {"KM", Localize.Text(Res.Const.COUNTRY_CODE_KM)},
        {"CG", Localize.Text(Res.Const.COUNTRY_CODE_CG)},
        {"CD", Localize.Text(Res.Const.COUNTRY_CODE_CD)},
        {"KP", Localize.Text(Res.Const.COUNTRY_CODE_KP)},
        {"KR", Localize.Text(Res.Const.COUNTRY_CODE_KR)},
        {"CI", Localize.Text(Res.Const.COUNTRY_CODE_CI)},
        {"CR", Localize.Text(Res.Const.COUNTRY_CODE_CR)},
        {"HR", Localize.Text(Res.Const.COUNTRY_CODE_HR)},
        {"CU", Localize.Text(Res.Const.COUNTRY_CODE_CU)},
        {"CW", Localize.Text(Res.Const.COUNTRY_CODE_CW)},
        {"DK", Localize.Text(Res.Const.COUNTRY_CODE_DK)},
        {"DM", Localize.Text(Res.Const.COUNTRY_CODE_DM)},
        {"EC", Localize.Text(Res.Const.COUNTRY_CODE_EC)},
        {"EG", Localize.Text(Res.Const.COUNTRY_CODE_EG)},
        {"SV", Localize.Text(Res.Const.COUNTRY_CODE_SV)},
        {"AE", Localize.Text(Res.Const.COUNTRY_CODE_AE)},
        {"ER", Localize.Text(Res.Const.COUNTRY_CODE_ER)},
        {"SK", Localize.Text(Res.Const.COUNTRY_CODE_SK)},
        {"SI", Localize.Text(Res.Const.COUNTRY_CODE_SI)},
        {"ES", Localize.Text(Res.Const.COUNTRY_CODE_ES)},
        {"US", Localize.Text(Res.Const.COUNTRY_CODE_US)},
        {"EE", Localize.Text(Res.Const.COUNTRY_CODE_EE)},
        {"ET", Localize.Text(Res.Const.COUNTRY_CODE_ET)},
        {"PH", Localize.Text(Res.Const.COUNTRY_CODE_PH)},
        {"FI", Localize.Text(Res.Const.COUNTRY_CODE_FI)},
        {"FJ", Localize.Text(Res.Const.COUNTRY_CODE_FJ)},
        {"FR", Localize.Text(Res.Const.COUNTRY_CODE_FR)},
        {"GA", Localize.Text(Res.Const.COUNTRY_CODE_GA)},
        {"GM", Localize.Text(Res.Const.COUNTRY_CODE_GM)},
        {"GE", Localize.Text(Res.Const.COUNTRY_CODE_GE)},
        {"GH", Localize.Text(Res.Const.COUNTRY_CODE_GH)},
        {"GI", Localize.Text(Res.Const.COUNTRY_CODE_GI)},
        {"GD", Localize.Text(Res.Const.COUNTRY_CODE_GD)},
        {"GR", Localize.Text(Res.Const.COUNTRY_CODE_GR)},
        {"GL", Localize.Text(Res.Const.COUNTRY_CODE_GL)},
        {"GP", Localize.Text(Res.Const.COUNTRY_CODE_GP)},
        {"GU", Localize.Text(Res.Const.COUNTRY_CODE_GU)},
        {"GT", Localize.Text(Res.Const.COUNTRY_CODE_GT)},
        {"GF", Localize.Text(Res.Const.COUNTRY_CODE_GF)},
        {"GG", Localize.Text(Res.Const.COUNTRY_CODE_GG)},
        {"GN", Localize.Text(Res.Const.COUNTRY_CODE_GN)},
        {"GQ", Localize.Text(Res.Const.COUNTRY_CODE_GQ)},
        {"GW", Localize.Text(Res.Const.COUNTRY_CODE_GW)},
        {"GY", Localize.Text(Res.Const.COUNTRY_CODE_GY)},
        {"HT", Localize.Text(Res.Const.COUNTRY_CODE_HT)},
        {"HN", Localize.Text(Res.Const.COUNTRY_CODE_HN)},
        {"HK", Localize.Text(Res.Const.COUNTRY_CODE_HK)},
        {"HU", Localize.Text(Res.Const.COUNTRY_CODE_HU)},
        {"IN", Localize.Text(Res.Const.COUNTRY_CODE_IN)},
        {"ID", Localize.Text(Res.Const.COUNTRY_CODE_ID)},
        {"IR", Localize.Text(Res.Const.COUNTRY_CODE_IR)},
        {"IQ", Localize.Text(Res.Const.COUNTRY_CODE_IQ)},
        {"IE", Localize.Text(Res.Const.COUNTRY_CODE_IE)},
        {"BV", Localize.Text(Res.Const.COUNTRY_CODE_BV)},
        {"IM", Localize.Text(Res.Const.COUNTRY_CODE_IM)},
        {"CX", Localize.Text(Res.Const.COUNTRY_CODE_CX)},
        {"NF", Localize.Text(Res.Const.COUNTRY_CODE_NF)},
        {"IS", Localize.Text(Res.Const.COUNTRY_CODE_IS)},
        {"BM", Localize.Text(Res.Const.COUNTRY_CODE_BM)},
        {"KY", Localize.Text(Res.Const.COUNTRY_CODE_KY)},
        {"CC", Localize.Text(Res.Const.COUNTRY_CODE_CC)},
        {"CK", Localize.Text(Res.Const.COUNTRY_CODE_CK)},
        {"AX", Localize.Text(Res.Const.COUNTRY_CODE_AX)},
        {"FO", Localize.Text(Res.Const.COUNTRY_CODE_FO)},
        {"GS", Localize.Text(Res.Const.COUNTRY_CODE_GS)},
        {"HM", Localize.Text(Res.Const.COUNTRY_CODE_HM)},
        {"MV", Localize.Text(Res.Const.COUNTRY_CODE_MV)},
        {"FK", Localize.Text(Res.Const.COUNTRY_CODE_FK)},
        {"MP", Localize.Text(Res.Const.COUNTRY_CODE_MP)},
        {"MH", Localize.Text(Res.Const.COUNTRY_CODE_MH)},
        {"PN", Localize.Text(Res.Const.COUNTRY_CODE_PN)},
        {"SB", Localize.Text(Res.Const.COUNTRY_CODE_SB)},
        {"TC", Localize.Text(Res.Const.COUNTRY_CODE_TC)},
        {"UM", Localize.Text(Res.Const.COUNTRY_CODE_UM)},
        {"VG", Localize.Text(Res.Const.COUNTRY_CODE_VG)},
        {"VI", Localize.Text(Res.Const.COUNTRY_CODE_VI)},
        {"IL", Localize.Text(Res.Const.COUNTRY_CODE_IL)},
        {"IT", Localize.Text(Res.Const.COUNTRY_CODE_IT)},
        {"JM", Localize.Text(Res.Const.COUNTRY_CODE_JM)},
        {"JP", Localize.Text(Res.Const.COUNTRY_CODE_JP)},
        {"JE", Localize.Text(Res.Const.COUNTRY_CODE_JE)},
        {"JO", Localize.Text(Res.Const.COUNTRY_CODE_JO)},
        {"KZ", Localize.Text(Res.Const.COUNTRY_CODE_KZ)},
        {"KE", Localize.Text(Res.Const.COUNTRY_CODE_KE)},
        {"KG", Localize.Text(Res.Const.COUNTRY_CODE_KG)},
        {"KI", Localize.Text(Res.Const.COUNTRY_CODE_KI)},
        {"KW", Localize.Text(Res.Const.COUNTRY_CODE_KW)},
        {"LB", Localize.Text(Res.Const.COUNTRY_CODE_LB)},
        {"LA", Localize.Text(Res.Const.COUNTRY_CODE_LA)},
        {"LS", Localize.Text(Res.Const.COUNTRY_CODE_LS)},
        {"LV", Localize.Text(Res.Const.COUNTRY_CODE_LV)},
        {"LR", Localize.Text(Res.Const.COUNTRY_CODE_LR)},
        {"LY", Localize.Text(Res.Const.COUNTRY_CODE_LY)},
        {"LI", Localize.Text(Res.Const.COUNTRY_CODE_LI)},
        {"LT", Localize.Text(Res.Const.COUNTRY_CODE_LT)},
        {"LU", Localize.Text(Res.Const.COUNTRY_CODE_LU)},
        {"MX", Localize.Text(Res.Const.COUNTRY_CODE_MX)},
        {"MC", Localize.Text(Res.Const.COUNTRY_CODE_MC)},
        {"MO", Localize.Text(Res.Const.COUNTRY_CODE_MO)},
        {"MK", Localize.Text(Res.Const.COUNTRY_CODE_MK)},
        {"MG", Localize.Text(Res.Const.COUNTRY_CODE_MG)},
        {"MY", Localize.Text(Res.Const.COUNTRY_CODE_MY)},
        {"MW", Localize.Text(Res.Const.COUNTRY_CODE_MW)},
        {"ML", Localize.Text(Res.Const.COUNTRY_CODE_ML)},
        {"MT", Localize.Text(Res.Const.COUNTRY_CODE_MT)},
        {"MA", Localize.Text(Res.Const.COUNTRY_CODE_MA)},
        {"MQ", Localize.Text(Res.Const.COUNTRY_CODE_MQ)},
        {"MU", Localize.Text(Res.Const.COUNTRY_CODE_MU)},
        {"MR", Localize.Text(Res.Const.COUNTRY_CODE_MR)},
        {"YT", Localize.Text(Res.Const.COUNTRY_CODE_YT)},
        {"FM", Localize.Text(Res.Const.COUNTRY_CODE_FM)},
        {"MD", Localize.Text(Res.Const.COUNTRY_CODE_MD)},
        {"MN", Localize.Text(Res.Const.COUNTRY_CODE_MN)},
        {"ME", Localize.Text(Res.Const.COUNTRY_CODE_ME)},
        {"MS", Localize.Text(Res.Const.COUNTRY_CODE_MS)},
        {"MZ", Localize.Text(Res.Const.COUNTRY_CODE_MZ)},
        {"NA", Localize.Text(Res.Const.COUNTRY_CODE_NA)},
        {"NR", Localize.Text(Res.Const.COUNTRY_CODE_NR)},
        {"NP", Localize.Text(Res.Const.COUNTRY_CODE_NP)},
        {"NI", Localize.Text(Res.Const.COUNTRY_CODE_NI)},
        {"NE", Localize.Text(Res.Const.COUNTRY_CODE_NE)},
        {"NG", Localize.Text(Res.Const.COUNTRY_CODE_NG)},
        {"NU", Localize.Text(Res.Const.COUNTRY_CODE_NU)},
        {"NO", Localize.Text(Res.Const.COUNTRY_CODE_NO)},
        {"NC", Localize.Text(Res.Const.COUNTRY_CODE_NC)},
        {"NZ", Localize.Text(Res.Const.COUNTRY_CODE_NZ)},
        {"OM", Localize.Text(Res.Const.COUNTRY_CODE_OM)},
        {"NL", Localize.Text(Res.Const.COUNTRY_CODE_NL)},
        {"PK", Localize.Text(Res.Const.COUNTRY_CODE_PK)},
        {"PW", Localize.Text(Res.Const.COUNTRY_CODE_PW)},
        {"PS", Localize.Text(Res.Const.COUNTRY_CODE_PS)},
        {"PA", Localize.Text(Res.Const.COUNTRY_CODE_PA)},
        {"PG", Localize.Text(Res.Const.COUNTRY_CODE_PG)},
        {"PY", Localize.Text(Res.Const.COUNTRY_CODE_PY)},
        {"PE", Localize.Text(Res.Const.COUNTRY_CODE_PE)},
        {"PF", Localize.Text(Res.Const.COUNTRY_CODE_PF)},
        {"PL", Localize.Text(Res.Const.COUNTRY_CODE_PL)},
        {"PT", Localize.Text(Res.Const.COUNTRY_CODE_PT)},
        {"PR", Localize.Text(Res.Const.COUNTRY_CODE_PR)},
        {"QA", Localize.Text(Res.Const.COUNTRY_CODE_QA)},
        {"GB", Localize.Text(Res.Const.COUNTRY_CODE_GB)},
        {"CF", Localize.Text(Res.Const.COUNTRY_CODE_CF)},
        {"CZ", Localize.Text(Res.Const.COUNTRY_CODE_CZ)},
        {"DO", Localize.Text(Res.Const.COUNTRY_CODE_DO)},
        {"SS", Localize.Text(Res.Const.COUNTRY_CODE_SS)},
        {"RE", Localize.Text(Res.Const.COUNTRY_CODE_RE)},
        {"RW", Localize.Text(Res.Const.COUNTRY_CODE_RW)},
        {"RO", Localize.Text(Res.Const.COUNTRY_CODE_RO)},
        {"RU", Localize.Text(Res.Const.COUNTRY_CODE_RU)},
        {"EH", Localize.Text(Res.Const.COUNTRY_CODE_EH)},
        {"WS", Localize.Text(Res.Const.COUNTRY_CODE_WS)},
        {"AS", Localize.Text(Res.Const.COUNTRY_CODE_AS)},
        {"BL", Localize.Text(Res.Const.COUNTRY_CODE_BL)},
        {"KN", Localize.Text(Res.Const.COUNTRY_CODE_KN)},
        {"SM", Localize.Text(Res.Const.COUNTRY_CODE_SM)},
        {"MF", Localize.Text(Res.Const.COUNTRY_CODE_MF)},
        {"PM", Localize.Text(Res.Const.COUNTRY_CODE_PM)},
        {"VC", Localize.Text(Res.Const.COUNTRY_CODE_VC)},
        {"SH", Localize.Text(Res.Const.COUNTRY_CODE_SH)},
        {"LC", Localize.Text(Res.Const.COUNTRY_CODE_LC)},
        {"ST", Localize.Text(Res.Const.COUNTRY_CODE_ST)},
        {"SN", Localize.Text(Res.Const.COUNTRY_CODE_SN)},
        {"RS", Localize.Text(Res.Const.COUNTRY_CODE_RS)},
        {"SC", Localize.Text(Res.Const.COUNTRY_CODE_SC)},
        {"SL", Localize.Text(Res.Const.COUNTRY_CODE_SL)},
        {"SG", Localize.Text(Res.Const.COUNTRY_CODE_SG)},
        {"SX", Localize.Text(Res.Const.COUNTRY_CODE_SX)},
        {"SY", Localize.Text(Res.Const.COUNTRY_CODE_SY)},
        {"SO", Localize.Text(Res.Const.COUNTRY_CODE_SO)},
        {"LK", Localize.Text(Res.Const.COUNTRY_CODE_LK)},
        {"ZA", Localize.Text(Res.Const.COUNTRY_CODE_ZA)},
        {"SD", Localize.Text(Res.Const.COUNTRY_CODE_SD)},
        {"SE", Localize.Text(Res.Const.COUNTRY_CODE_SE)},
        {"CH", Localize.Text(Res.Const.COUNTRY_CODE_CH)},
        {"SR", Localize.Text(Res.Const.COUNTRY_CODE_SR)},
        {"SJ", Localize.Text(Res.Const.COUNTRY_CODE_SJ)},
        {"SZ", Localize.Text(Res.Const.COUNTRY_CODE_SZ)},
        {"TJ", Localize.Text(Res.Const.COUNTRY_CODE_TJ)},
        {"TH", Localize.Text(Res.Const.COUNTRY_CODE_TH)},
        {"TW", Localize.Text(Res.Const.COUNTRY_CODE_TW)},
        {"TZ", Localize.Text(Res.Const.COUNTRY_CODE_TZ)},
        {"IO", Localize.Text(Res.Const.COUNTRY_CODE_IO)},
        {"TF", Localize.Text(Res.Const.COUNTRY_CODE_TF)},
        {"TL", Localize.Text(Res.Const.COUNTRY_CODE_TL)},
        {"TG", Localize.Text(Res.Const.COUNTRY_CODE_TG)},
        {"TK", Localize.Text(Res.Const.COUNTRY_CODE_TK)},
        {"TO", Localize.Text(Res.Const.COUNTRY_CODE_TO)},
        {"TT", Localize.Text(Res.Const.COUNTRY_CODE_TT)},
        {"TN", Localize.Text(Res.Const.COUNTRY_CODE_TN)},
        {"TM", Localize.Text(Res.Const.COUNTRY_CODE_TM)},
        {"TR", Localize.Text(Res.Const.COUNTRY_CODE_TR)},
        {"TV", Localize.Text(Res.Const.COUNTRY_CODE_TV)},
        {"UA", Localize.Text(Res.Const.COUNTRY_CODE_UA)},
        {"UG", Localize.Text(Res.Const.COUNTRY_CODE_UG)},
        {"UY", Localize.Text(Res.Const.COUNTRY_CODE_UY)},
        {"UZ", Localize.Text(Res.Const.COUNTRY_CODE_UZ)},
        {"VU", Localize.Text(Res.Const.COUNTRY_CODE_VU)},
        {"VE", Localize.Text(Res.Const.COUNTRY_CODE_VE)},
        {"VN", Localize.Text(Res.Const.COUNTRY_CODE_VN)},
        {"WF", Localize.Text(Res.Const.COUNTRY_CODE_WF)},
        {"YE", Localize.Text(Res.Const.COUNTRY_CODE_YE)},
        {"DJ", Localize.Text(Res.Const.COUNTRY_CODE_DJ)},
        {"ZM", Localize.Text(Res.Const.COUNTRY_CODE_ZM)},
        {"ZW", Localize.Text(Res.Const.COUNTRY_CODE_ZW)}
        };

        /// <summary>
        /// Reports whether the code is one of the table's keys, ignoring letter case. For example,
        /// "es" becomes "ES" and gives true, while "XX" gives false. A null argument throws
        /// NullReferenceException from ToUpperInvariant rather than returning false.
        /// </summary>
        public bool IsValidCode(string countryCode)
        {
            // The dictionary's default string comparer is case-sensitive, which is why the
            // argument is upper-cased before Contains. The keys are fixed literals, so the result
            // does not depend on what Localize.Text returns.
            return GetAllCountryCodes().Contains(countryCode.ToUpperInvariant());
        }

        /// <summary>
        /// Returns the uppercase codes of a table built for this call alone. Because nothing else
        /// holds that dictionary, later calls cannot change the returned sequence. The order
        /// follows the dictionary's enumeration, not an alphabetical sort.
        /// </summary>
        public IEnumerable<string> GetAllCountryCodes()
        {
            // Callers that need the codes repeatedly should keep this result, because every call
            // builds the whole table again, including every Localize.Text lookup.
            return COUNTRY_CODES.Keys;
        }

        /// <summary>
        /// Converts a code to its localized name, ignoring case, so "fr" and "FR" both give the
        /// text for COUNTRY_CODE_FR. An unknown code such as "ZZ" comes back as "ZZ", so a miss
        /// looks like a name equal to its code. A null argument throws NullReferenceException from
        /// ToUpper.
        /// </summary>
        public string GetName(string languageCode)
        {
            // The property is read here and again on the final return, so a successful lookup
            // builds the table twice. The name returned comes from the second build.
            if (!COUNTRY_CODES.ContainsKey(languageCode.ToUpper())) 
            {
                // Unknown code: the input is returned exactly as given, without upper-casing.
                return languageCode;
            }
            // The indexer will not throw KeyNotFoundException here, because the same upper-cased
            // key was just found in a table built from the same literal keys.
            return COUNTRY_CODES[languageCode.ToUpper()];
        }

        /// <summary>
        /// Converts a localized country name back to its code by scanning every entry. Names are
        /// compared after invariant lowercasing, so only letter case is ignored. For example, if
        /// Localize.Text yields "España" for COUNTRY_CODE_ES, then both "ESPAÑA" and "españa"
        /// return "ES". A name that matches no current localized text is returned unchanged.
        /// </summary>
        public string GetCode(string languageName)
        {
            // This is a linear scan over a newly built table, so its cost grows with the number of
            // entries on every call. If two codes localize to the same text, the first one met
            // during enumeration is returned.
            foreach (KeyValuePair<string, string> item in COUNTRY_CODES)
            {
                // Accents, spaces and punctuation must match exactly, because lowercasing only
                // folds case. A null languageName throws NullReferenceException on the first
                // comparison.
                if (item.Value.ToLowerInvariant() == languageName.ToLowerInvariant())
                    return item.Key;
            }
            // No match: the input is returned so the caller still has displayable text.
            return languageName;
        }
    }

}
