/*
 * Stores per-language translations of a keyed string in the TranslatableString table. Load returns
 * one entry per language code used by a non-deleted workplace, with an empty translation where
 * none is stored. Save replaces all rows for a key by deleting them and then inserting the
 * non-blank trimmed translations. GetTranslations returns one language's key-to-text map.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl;

public class NHTranslatableStringDAO : ITranslatableStringDAO
{
    public TranslatableStringDTO Load(string key, string defaultValue)
    {
        // The left join keeps languages that have no stored translation; isnull gives those ''.
        // Distinct collapses workplaces that share a language, and blank language codes are
        // skipped.
        const string getTranslationsQuery = @"
select distinct w.DBLanguageCode LanguageCode, isnull(ts.Translation, '') Translation
from Workplace w left outer join TranslatableString ts on w.DBLanguageCode = ts.LanguageCode and ts.[Key] = :key
where w.DeletionDate is null and w.DBLanguageCode <> ''
order by w.DBLanguageCode";

        var translations = UnitOfWork.CurrentSession
            .CreateSQLQuery(getTranslationsQuery)
            .SetParameter("key", key)
            .SetResultTransformer(Transformers.AliasToBean<TranslationDTO>())
            .List<TranslationDTO>()
            .ToArray();

        return new TranslatableStringDTO
        {
            DefaultValue = defaultValue,
            Translations = translations
        };
    }

    public void Save(string key, TranslatableStringDTO translations, System.Action<string> setDefaultValue)
    {
        // The trimmed default value goes back through the callback. It is never written to
        // TranslatableString.
        setDefaultValue(translations.DefaultValue.Trim());

        const string deleteQuery = "delete from TranslatableString where [Key] = :key";

        // Deleting first means a language left blank in the DTO loses its old row instead of
        // keeping a stale translation.
        UnitOfWork.CurrentSession.CreateSQLQuery(deleteQuery)
            .SetParameter("key", key)
            .ExecuteUpdate();

        const string insertQuery = "insert into TranslatableString([Key], LanguageCode, Translation) values (:key, :languageCode, :translation)";

        // Entries that are blank after trimming are not inserted, so clearing a text removes that
        // language for the key.
        translations.Translations.Where(x => !string.IsNullOrEmpty(x.Translation.Trim()))
            .ToList().ForEach(t =>
            {
                UnitOfWork.CurrentSession.CreateSQLQuery(insertQuery)
                    .SetParameter("key", key)
                    .SetParameter("languageCode", t.LanguageCode)
                    .SetParameter("translation", t.Translation.Trim())
                    .ExecuteUpdate();
            });
    }

    public IDictionary<string, string> GetTranslations(string languageCode)
    {
        const string query = @"select [Key], Translation from TranslatableString where [LanguageCode] = :languageCode";

        // ToDictionary throws if the same Key appears twice for one language.
        return UnitOfWork.CurrentSession
            .CreateSQLQuery(query)
            .SetParameter("languageCode", languageCode)
            .List<object[]>()
            .ToDictionary(
                row => row[0].ToString(),
                row => row[1].ToString()
            );
    }
}
