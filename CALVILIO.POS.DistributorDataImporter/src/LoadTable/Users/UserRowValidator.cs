/*
 * Validates user rows one at a time. A name must be present and not used on an earlier row, both
 * passwords must be blank or digits only, and the clock-out hours, language and color must be
 * valid. Every check runs, so one row can yield several messages. Names are remembered between
 * calls in a set, so repeats across the whole table are caught.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Users
{
    public partial class UserRowValidator : IRowValidator<UserRow>
    {
        private readonly ILanguageNameConverter languageNameConverter;
        private readonly ILanguageProvider languageProvider;
        /// <summary>
        /// Filled from every row, including rows that fail other checks, so a later row with the
        /// same name is still reported as repeated.
        /// </summary>
        private readonly HashSet<string> userNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public UserRowValidator(ILanguageNameConverter languageNameConverter, ILanguageProvider languageProvider)
        {
            this.languageNameConverter = languageNameConverter;
            this.languageProvider = languageProvider;
        }

        public bool Validate(UserRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmptyName(row, errors);
            // This check must come before the name is added, or each row would match its own name.
            UniqueName(row, userNames, errors);
            userNames.Add(row.Name);
            ValidateNumericPassword(row.Name, row.Password, "Clave TPV", errors);
            ValidateNumericPassword(row.Name, row.SmartphonePassword, "Clave Comandera", errors);
            ValidateAutoClokckOutHours(row, errors);
            ValidateLanguageCode(row, errors);
            ValidateColor(row, errors);

            allErrors.AddRange(errors);

            return !errors.Any();
        }

        /// <summary>
        /// Relies on UserRow.HasValidAutoClockOutMaxHours for the Max. horas jornada cell, and the
        /// message asks for HH:mm.
        /// </summary>
        private void ValidateAutoClokckOutHours(UserRow row, List<string> errors)
        {
            if (!row.HasValidAutoClockOutMaxHours)
            {
                errors.Add("El usuario '{0}' contiene una hora inválida. Se espera un formato de tipo HH:mm.".F(row.Name));
            }
        }

        /// <summary>
        /// A blank password is allowed, but any other value must be digits only, so 0042 passes and
        /// 12a fails. The regex \d also accepts non-ASCII Unicode digits.
        /// </summary>
        private void ValidateNumericPassword(string userName, string password, string columnName, ICollection<string> errors)
        {
            if (!string.IsNullOrEmpty(password) && !Regex.IsMatch(password, @"^\d+$"))
            {
                errors.Add(("El usuario '{0}' contiene una contraseña no válida" +
                    " en la columna '{1}'. Debe ser una contraseña numérica.").F(userName, columnName));
            }
        }

        private static void NonEmptyName(UserRow row, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(row.Name))
            {
                errors.Add("La fila {0} contiene un usuario sin Nombre".F(row.RowIndex));
            }
        }

        /// <summary>
        /// Matches with IsSqlEqualTo against every stored name, a linear scan per row.
        /// </summary>
        private static void UniqueName(UserRow row, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(row.Name)))
            {
                errors.Add("El nombre de usuario '{0}' se encuentra repetido".F(row.Name));
            }
        }

        /// <summary>
        /// A blank language is allowed; a given one must name, in the current language, one of the
        /// languages available.
        /// </summary>
        private void ValidateLanguageCode(UserRow row, ICollection<string> errors)
        {
            if (!string.IsNullOrEmpty(row.Language) &&
                !row.ExistsLanguage(languageProvider.GetAvailableLanguageCodes(), languageNameConverter.GetCode))
            {
                errors.Add("El usuario '{0}' tiene el idioma '{1}' que no es válido".F(row.Name, row.Language));
            }
        }

        /// <summary>
        /// The message uses RawColor, so the user sees the cell text exactly as typed when
        /// HasValidColor is false.
        /// </summary>
        private static void ValidateColor(UserRow row, ICollection<string> errors)
        {
            if (!row.HasValidColor)
            {
                errors.Add($"El usuario '{row.Name}' tiene el color '{row.RawColor}' que no es válido");
            }
        }
    }
}
