/*
 * Generic base for loaders that turn one DataTable into typed rows. CanLoad picks a loader by
 * matching the table name against the subclass pattern. Load checks the columns first and, only if
 * they pass, builds each row with CreateRow and keeps the rows that pass the row validator.
 * Messages from both stages are returned together with the kept rows in a LoadResult.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable
{
    public abstract class TableLoader<T> : ITableLoader
    {
        /// <summary>
        /// This instance lives as long as the loader, so any state it keeps carries across Load
        /// calls.
        /// </summary>
        private readonly IRowValidator<T> rowValidator;
        private readonly IColumnsValidator<T> columnsValidator;

        protected abstract string TableRegexPattern { get; }
        protected abstract T CreateRow(DataRow row);

        protected TableLoader(IColumnsValidator<T> columnsValidator, IRowValidator<T> rowValidator)
        {
            this.rowValidator = rowValidator;
            this.columnsValidator = columnsValidator;
        }

        public bool CanLoad(string tableName)
        {
            return Regex.IsMatch(tableName, TableRegexPattern, RegexOptions.IgnoreCase);
        }

        public LoadResult Load(DataTable table)
        {
            var errors = new List<string>();
            var result = new List<T>();
            if (ColumnsAreValid(table, errors))
            {
                LoadRows(table, result, errors);
            }

            return new LoadResult(result.Cast<object>(), errors);
        }

        private bool ColumnsAreValid(DataTable table, List<string> errors)
        {
            return columnsValidator.Validate(table, errors);
        }

        private void LoadRows(DataTable table, ICollection<T> result, List<string> errors)
        {
            // Rows are created lazily, one per DataRow. A failing row is skipped without stopping
            // the rest, so one call reports every bad row.
            foreach (var tableRow in table.Rows.Cast<DataRow>().Select(CreateRow))
            {
                if (rowValidator.Validate(tableRow, errors))
                {
                    result.Add(tableRow);
                }
            }
        }
    }
}
