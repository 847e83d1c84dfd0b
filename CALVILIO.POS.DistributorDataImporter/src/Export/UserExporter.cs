/*
 * Exports every user from the repository as one row of the "Usuarios" table. That name and every
 * header come from UserColumn. CreateTable fixes the 27 columns and their order. GetTableToExport
 * fills one row per user, with the values placed by position, so both lists must change together.
 * Optional text values become empty strings rather than nulls. Yes/no flags are written as "Sí" or
 * "No" text, except the delivery-person flag, which stays a bool.
 */
using System.Data;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class UserExporter(IUserRepository userRepository, ILanguageNameConverter languageNameConverter) : ITableExporter
{
    public Common.Maybe<System.Data.DataTable> GetTableToExport(ServerSettings settings)
    {
        var table = CreateTable();

        // The table is returned even when no users exist, then holding columns but no rows.
        foreach (var user in userRepository.FindAll())
        {
            // DataRowCollection.Add assigns array items to columns by index. The 27 values here
            // follow the exact order of CreateTable, so inserting or moving one shifts every later
            // value into the wrong column.
            table.Rows.Add(new List<object>
                {
                    user.Name,
                    user.FullName,
                    user.Password,
                    user.SmartphonePassword,
                    user.WebAdminPassword,
                    user.CardNumber,
                    user.CardNumber2,
                    user.Profile.Name,
                    string.IsNullOrEmpty(user.LanguageCode) ? "" : languageNameConverter.GetName(user.LanguageCode),
                    user.Address.Street,
                    user.Address.City,
                    user.Address.Region,
                    user.SocialSecurityNumber,
                    user.Nif,
                    user.Telephone,
                    user.Email,
                    user.Style.Text,
                    "",//image
                    user.Style.BackColor.ToHtmlColor(),
                    user.ShowInPos ? "Sí" : "No",
                    user.ShowInClockings ? "Sí" : "No",
                    user.Priority,
                    user.CompanyInfo.Name,
                    user.CompanyInfo.Cif,
                    user.CompanyInfo.CCC,
                    user.AutoClockOutMaxWorkedHours == null ? "" : user.AutoClockOutMaxWorkedHours.Value.ToString("hh\\:mm"),
                    user.IsDeliveryPerson,
                }.ToArray());
        }

        return table;
    }

    /// <summary>
    /// Declares the columns in the same order the row values are supplied. Name, full name and the
    /// delivery flag are the only columns that refuse DB nulls.
    /// </summary>
    private static System.Data.DataTable CreateTable()
    {
        var table = new System.Data.DataTable("Usuarios");

        table.Columns.Add(UserColumn.NAME, typeof(string)).AllowDBNull = false;
        table.Columns.Add(UserColumn.FULL_NAME, typeof(string)).AllowDBNull = false;
        table.Columns.Add(UserColumn.PASSWORD, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.SMARTPHONE_PASSWORD, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.WEBADMIN_PASSWORD, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.CARDNUMBER, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.CARDNUMBER2, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.PROFILE, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.LANGUAGE, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.ADDRESS_STREET, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.ADDRESS_CITY, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.ADDRESS_REGION, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.SOCIALSECURITYNUMBER, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.NIF, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.TELEPHONE, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.EMAIL, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.STYLE_TEXT, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.IMAGE, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.COLOR, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.SHOW_IN_POS, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.SHOW_IN_CLOCKINGS, typeof(string)).AllowDBNull = true;
        // Priority is the only integer column, so its row value must be convertible to int.
        table.Columns.Add(UserColumn.PRIORITY, typeof(int)).AllowDBNull = true;
        table.Columns.Add(UserColumn.COMPANY_NAME, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.COMPANY_CIF, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.COMPANY_CCC, typeof(string)).AllowDBNull = true;
        table.Columns.Add(UserColumn.AUTO_CLOCK_OUT_MAX_HOURS, typeof(string)).AllowDBNull = true;
        // This is the last column and matches the last row value.
        table.Columns.Add(UserColumn.IS_DELIVERY_PERSON, typeof(bool)).AllowDBNull = false;

        return table;
    }
}
