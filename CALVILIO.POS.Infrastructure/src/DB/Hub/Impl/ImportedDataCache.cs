/*
 * Tells whether a DataRow matches a line of a previously serialized data set. The text is split
 * into trimmed, non-empty lines held in a set. Each row is serialized alone through a schema-only
 * DataTable.Clone of its table, so its XML can be looked up in that set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class ImportedDataCache
	{
		private readonly HashSet<string> cachedRowsAsXml;
		private readonly AutoDictionary<DataTable, DataTable> tableClones = new AutoDictionary<DataTable, DataTable>(table => table.Clone());

		private ImportedDataCache(HashSet<string> cachedRowsAsXml)
		{
			this.cachedRowsAsXml = cachedRowsAsXml;
		}

		public static ImportedDataCache FromSerializedDataSet(string dataSet)
		{
			return new ImportedDataCache(new HashSet<string>(dataSet.Split(new string[] {"\r\n", "\r", "\n"}, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim())));
		}

		private string RowToXml(DataRow row)
		{
			var clonedTable = tableClones[row.Table];
			// The clone is reused for every row of its table, so it is emptied first; the
			// DocumentElement wrapper is then stripped so only the row element is compared.
			clonedTable.Rows.Clear();
			clonedTable.ImportRow(row);
			return clonedTable.ToXml().Replace("<DocumentElement>", "").Replace("</DocumentElement>", "").Trim();
		}

		public bool Contains(DataRow row)
		{
			return cachedRowsAsXml.Contains(RowToXml(row));
		}
	}
}
