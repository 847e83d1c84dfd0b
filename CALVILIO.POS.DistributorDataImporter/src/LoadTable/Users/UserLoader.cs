/*
 * Connects the user validators to TableLoader, giving the row validator a language-name converter
 * and a language provider for checking Idioma. The unanchored pattern accepts any table name
 * containing user or usuario, in any case.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Users
{
    public class UserLoader : TableLoader<UserRow>
    {
        public UserLoader() : base(new UserColumnsValidator(), 
            new UserRowValidator(new LanguageNameConverter(), new LanguageProvider(new LocalizationParser())))
        {
        }

        protected override string TableRegexPattern
        {
            get { return @"(user|users|usuario|usuarios)"; }
        }

        protected override UserRow CreateRow(DataRow row)
        {
            return new UserRow(row);
        }
    }
}
