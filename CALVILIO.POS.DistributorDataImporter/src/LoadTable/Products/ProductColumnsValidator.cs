/*
 * Checks that a loaded product table has the columns the import needs and that numeric columns
 * pass IsTypeCompatibleWith<double>. Validate runs a fixed series of private checks that all add
 * Spanish messages to one local list, then hands the messages to the caller. Required columns must
 * exist outright. Several optional columns must appear in pairs or not at all: preparation times,
 * purchase VAT and unit, preparation type and order, document and order text, and ratio and
 * format. Price columns come from ProductColumn.GetPriceColumns and must pair up as PP and PA for
 * each price list.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Products
{
    public class ProductColumnsValidator : IColumnsValidator<ProductRow>
    {
        /// <summary>
        /// No check returns early, so a table with several problems reports all of them at once.
        /// The caller's list receives the messages only after every check has run, and the result
        /// is true only when none was added.
        /// </summary>
        public bool Validate(DataTable table, List<string> errors)
        {
            var columnErrors = new List<string>();

            ValidateMandatoryColumns(table, columnErrors);
            ValidatePriceColumns(table, columnErrors);
            ValidateSaleFormatColumns(table, columnErrors);
            ValidateCostPriceColumn(table, columnErrors);
            ValidateVatColumn(table, columnErrors);
            ValidatePreparationOptionsColumns(table, columnErrors);
            ValidatePurchaseColumns(table, columnErrors);
            ValidatePreparationTextsColumns(table, columnErrors);
            ValidatePreparationTimes(table, columnErrors);

            errors.AddRange(columnErrors);
            return columnErrors.Count == 0;
        }

        private void ValidatePreparationTimes(DataTable table, List<string> columnErrors)
        {
            var hasEstimatedPreparationTimeColumn = table.Columns.Contains("Tiempo Preparación (minutos)");
            var hasInAdvanceTimeColumn = table.Columns.Contains("Tiempo Preaviso (minutos)");

            // Exclusive OR is true exactly when one of the two columns is present. Having both or
            // neither passes, so a file may leave out preparation times entirely but not just one
            // of them.
            if (hasEstimatedPreparationTimeColumn ^ hasInAdvanceTimeColumn)
            {
                columnErrors.Add("El fichero debe contener tanto la columna de 'Tiempo Preparación (minutos)' como 'Tiempo Preaviso (minutos)' conjuntamente");
            }

            // Contains is tested first, so the indexer is reached only for a column known to
            // exist. A missing column is reported by the pair check above, not here.
            if (hasEstimatedPreparationTimeColumn && !table.Columns["Tiempo Preparación (minutos)"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna '{"Tiempo Preparación (minutos)"}' debe contener valores numéricos".F());
            }

            if (hasInAdvanceTimeColumn && !table.Columns["Tiempo Preaviso (minutos)"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna '{"Tiempo Preaviso (minutos)"}' debe contener valores numéricos".F());
            }
        }

        private void ValidatePurchaseColumns(DataTable table, List<string> columnErrors)
        {
            var hasPurchaseVatColumn = table.Columns.Contains("% Impuesto Compra");
            var hasPurchaseUnitColumn = table.Columns.Contains("Unidad de Compra");

            // The pair rule uses two one-sided tests rather than exclusive OR, so each message can
            // name the column that is actually missing.
            if (hasPurchaseVatColumn && !hasPurchaseUnitColumn)
            {
                columnErrors.Add($"El fichero no contiene la columna '{"Unidad de Compra"}'".F());
            }

            if (!hasPurchaseVatColumn && hasPurchaseUnitColumn)
            {
                columnErrors.Add($"El fichero no contiene la columna '{"% Impuesto Compra"}'".F());
            }

            // Only the purchase VAT column is type-checked. The unit column only has to be
            // present.
            if (hasPurchaseVatColumn && !table.Columns["% Impuesto Compra"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna '{"% Impuesto Compra"}' debe contener valores numéricos".F());
            }
        }

        private void ValidatePreparationOptionsColumns(DataTable table, List<string> columnErrors)
        {
            var hasPreparationTypeColumn = table.Columns.Contains("Tipo de Preparación");
            var hasPreparationOrderColumn = table.Columns.Contains("Orden de Preparación");

            if (hasPreparationOrderColumn && !hasPreparationTypeColumn)
            {
                columnErrors.Add("El fichero no contiene la columna 'Tipo de Preparación'");
            }

            if (hasPreparationTypeColumn && !hasPreparationOrderColumn)
            {
                columnErrors.Add("El fichero no contiene la columna 'Orden de Preparación'");
            }
        }

        private void ValidatePreparationTextsColumns(DataTable table, List<string> columnErrors)
        {
            var hasDocumentTextColumn = table.Columns.Contains("Texto Documento");
            var hasOrderTextColumn = table.Columns.Contains("Texto Comanda");

            if (hasDocumentTextColumn && !hasOrderTextColumn)
            {
                columnErrors.Add("El fichero no contiene la columna 'Texto Comanda'");
            }

            if (hasOrderTextColumn && !hasDocumentTextColumn)
            {
                columnErrors.Add("El fichero no contiene la columna 'Texto Documento'");
            }
        }

        private void ValidateCostPriceColumn(DataTable table, List<string> columnErrors)
        {
            if (table.Columns.Contains("Precio Coste") && 
                !table.Columns["Precio Coste"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna 'Precio de Coste' debe contener valores numéricos");
            }
        }

        private void ValidateVatColumn(DataTable table, List<string> columnErrors)
        {
            if (table.Columns.Contains("% Impuesto") &&
                !table.Columns["% Impuesto"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna '% Impuesto' debe contener valores numéricos");
            }
        }

        private void ValidateMandatoryColumns(DataTable table, List<string> columnErrors)
        {
            if (!table.Columns.Contains("Familia"))
            {
                columnErrors.Add("El fichero no contiene la columna Familia");
            }
            if (!table.Columns.Contains("Categorías"))
            {
                columnErrors.Add("El fichero no contiene la columna Categorías");
            }
            if (!table.Columns.Contains("Producto"))
            {
                columnErrors.Add("El fichero no contiene la columna Producto");
            }
            if (!table.Columns.Contains("Color"))
            {
                columnErrors.Add("El fichero no contiene la columna Color");
            }
            // Price columns are found by name alone. string.Contains here is an ordinal,
            // case-sensitive substring test, so any column whose name holds 'PP' or 'PA' anywhere,
            // such as 'PP General', satisfies this check. ValidatePriceColumns then checks their
            // pairing and type.
            if (!table.Columns.Cast<DataColumn>().Any(x => x.ColumnName.Contains("PP") ||
                                                           x.ColumnName.Contains("PA")))
            {
                columnErrors.Add($"El fichero no contiene columnas para establecer el precio del producto en las Tarifas");
            }
        }

        private void ValidateSaleFormatColumns(DataTable table, List<string> columnErrors)
        {
            // Ratio and Formato follow the same both-or-neither rule, and Ratio must also pass the
            // numeric test when present.
            if (table.Columns.Contains("Ratio") && !table.Columns.Contains("Formato"))
            {
                columnErrors.Add("El fichero contiene columna de ratio pero no de formato");
            }

            if (!table.Columns.Contains("Ratio") && table.Columns.Contains("Formato"))
            {
                columnErrors.Add("El fichero contiene columna de formato pero no de ratio");
            }

            if (table.Columns.Contains("Ratio") &&
                !table.Columns["Ratio"]!.IsTypeCompatibleWith<double>())
            {
                columnErrors.Add($"La columna 'Ratio' debe contener valores numéricos");
            }
        }

        private void ValidatePriceColumns(DataTable table, List<string> columnErrors)
        {
            // For each price column this builds a key from the column name's first three
            // characters plus its price-list name. It then requires every list name to have both a
            // 'PP ' key and a 'PA ' key. For example, if GetPriceListName gives 'Bar' for the
            // columns 'PP Bar' and 'PA Bar', the keys are 'PP Bar' and 'PA Bar' and the list
            // passes. If only 'PP Bar' exists, no 'PA Bar' key is found and one message naming
            // 'Bar' is added.
            var priceListColumns = ProductColumn.GetPriceColumns(table);

            var priceListNames = priceListColumns.Select(ProductColumn.GetPriceListName).
                                                  ToArray();
            var trimmedColumnNames = priceListColumns.Select(x => x.ColumnName.Substring(0, 3) + ProductColumn.GetPriceListName(x)).ToArray();

            var noMatchingPriceListsColumns = priceListNames.
                Where(x => !trimmedColumnNames.Contains($"PP {x}", StringComparer.OrdinalIgnoreCase) ||
                           !trimmedColumnNames.Contains($"PA {x}", StringComparer.OrdinalIgnoreCase));

            columnErrors.AddRange(noMatchingPriceListsColumns.Select(x => $"La tarifa no tiene la columna 'PP {x}' o la columna 'PA {x}'"));

            // Apart from the pairing, every price column must pass the numeric type test, and the
            // message quotes the full column name.
            columnErrors.AddRange(priceListColumns.Where(x => !x.IsTypeCompatibleWith<double>()).
                                                   Select(x => x.ColumnName).
                                                   Select(x => $"La columna '{x}' debe contener valores numéricos"));
        }
    }
}
