/*
 * Validates sale-center rows one at a time while remembering every name seen so far, so uniqueness
 * is checked across all calls on one instance. Each row needs a name, a price list and a
 * warehouse. It also needs a valid color, and valid ask-for-companions and ask-for-friendly-name
 * settings when those are present. Messages are gathered locally and appended together.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SaleCenters
{
    public class SaleCenterRowValidator : IRowValidator<SaleCenterRow>
    {
        /// <summary>
        /// This set keeps its contents between Validate calls. An instance therefore has to serve a
        /// single table, or names from an earlier table would be reported as repeats.
        /// </summary>
        private readonly HashSet<string> saleCenterNames = new(StringComparer.OrdinalIgnoreCase);

        public bool Validate(SaleCenterRow row, List<string> allErrors)
        {
            var errors = new List<string>();

            NonEmpty("Nombre", row.Name, row.RowIndex, errors);
            // The lookup runs before the current name is added, so the first occurrence of a name
            // passes and every later one reports. The set ignores case, but the test scans its
            // items with IsSqlEqualTo rather than using the set's own lookup.
            Unique("Nombre", row.Name, saleCenterNames, errors);
            saleCenterNames.Add(row.Name);

            NonEmpty("Tarifa", row.PriceList, row.RowIndex, errors);
            NonEmpty("Almacén", row.Warehouse, row.RowIndex, errors);

            ValidateWhenAskForTableCompanions(row, errors);
            ValidateWhenAskForFriendlyName(row, errors);
            ValidateColor(row, errors);

            allErrors.AddRange(errors);
            return !errors.Any();
        }

        private static void NonEmpty(string property, string? value, int rowIndex, ICollection<string> errors)
        {
            if (string.IsNullOrEmpty(value))
                errors.Add($"La fila {rowIndex} contiene un centro de venta sin {property}".F());
        }

        private static void Unique(string property, string value, IEnumerable<string> allValues, ICollection<string> errors)
        {
            if (allValues.Any(x => x.IsSqlEqualTo(value)))
                errors.Add("{0} '{1}' se encuentra repetido".F(property, value));
        }

        private static void ValidateColor(SaleCenterRow row, ICollection<string> errors)
        {
            if (!row.HasValidColor)
                errors.Add($"El centro de venta '{row.Name}' tiene el color '{row.RawColor}' que no es válido");
        }

        private static void ValidateWhenAskForTableCompanions(SaleCenterRow row, ICollection<string> errors)
        {
            if (!row.HasAskForTableCompanions)
                return;

            if (!row.HasValidWhenAskForTableCompanions)
            {
                errors.Add($"El centro de venta '{row.Name}' tiene el valor '{row.RawWhenAskForTableCompanions}' que no es válido para pedir comensales");
            }
        }

        private static void ValidateWhenAskForFriendlyName(SaleCenterRow row, ICollection<string> errors)
        {
            if (!row.HasAskForFriendlyName)
                return;

            if (!row.HasValidWhenAskForFriendlyName)
            {
                errors.Add($"El centro de venta '{row.Name}' tiene el valor '{row.RawWhenAskForFriendlyName}' que no es válido para pedir identificador de ticket");
            }
        }
    }
}
